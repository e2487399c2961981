/*
 * Slides this object at Speed units per second toward a child named "Destination" while the
 * sibling activateObject's flag is true, and back to its start position while it is false.
 * activateYes and activateNo set that flag.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {
	public float Speed;
	private bool activate;
	private GameObject player;
	private object playerScript;
	private activateObject activateScript;
	private Transform DestinationSpot;
	private Vector3 OriginSpot;

	public virtual void Start() {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		activateScript = (activateObject)transform.GetComponent(typeof(activateObject));
		DestinationSpot = transform.FindChild("Destination");
		OriginSpot = transform.position;
		// Unparenting keeps the destination fixed in the world while this object moves.
		DestinationSpot.parent = null;
	}
	public virtual void Update() {
		if (activateScript.activate == true) {
			transform.position = Vector3.MoveTowards(transform.position, DestinationSpot.position, Speed * Time.deltaTime);
		}
		if (!activateScript.activate) {
			transform.position = Vector3.MoveTowards(transform.position, OriginSpot, Speed * Time.deltaTime);
		}
	}
	public virtual void activateYes() {
		activateScript.activate = true;
	}
	public virtual void activateNo() {
		activateScript.activate = false;
	}
}
