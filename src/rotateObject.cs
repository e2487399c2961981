/*
 * Gives an object a small random tilt at start, drawn independently on each axis.
 */
using UnityEngine;

public class rotateObject : MonoBehaviour {

	public int RotationRange = 5;
	
	public virtual void Start () {
		// Integer Random.Range excludes its upper bound, so a RotationRange of 5 gives whole
		// degrees from -5 to 4.
		transform.rotation = Quaternion.Euler(Random.Range(-RotationRange,RotationRange),Random.Range(-RotationRange,RotationRange),Random.Range(-RotationRange,RotationRange));
	}
}
