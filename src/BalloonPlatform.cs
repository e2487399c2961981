/*
 * Bobs the object vertically around its starting height as y = y0 + amplitude·sin(bobSpeed·time),
 * leaving x and z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class BalloonPlatform : MonoBehaviour {
	public float bobSpeed = 1;
	public float amplitude = 1;
	private GameObject player;
	private float y0;
	
	public virtual void Start() {
		player = GameObject.Find("Player");
		y0 = transform.position.y;
	}

	public virtual void Update() {
		float y;
		Vector3 temp;
		y = y0 + amplitude * Mathf.Sin(bobSpeed * Time.time);
		temp = transform.position;
		temp.y = y;
		transform.position = temp;
	}
}
