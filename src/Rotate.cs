/*
 * Spins the object at 10, 20 and 30 degrees per second around x, y and z.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public virtual void Start() {
	}
	public virtual void Update() {
		transform.Rotate(new Vector3(10,20,30) * Time.deltaTime);
	}
}
