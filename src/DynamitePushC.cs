/*
 * Knocks the player up and away from a TNT blast: entering the right or left blast trigger sets
 * the player's trapVelocity, which Player decays each frame.
 */
using UnityEngine;

public class DynamitePushC : MonoBehaviour {
	public TNTBlast script;
	private GameObject playerScript;
	float seconds;

	private float pushSpeed;

	private Transform left;
	private Transform right;

	// Use this for initialization
	void Start () {
		playerScript = GameObject.Find ("Player");
		script = transform.parent.GetComponent<TNTBlast>();
		
		// The push is 60% of the blast speed; for example, Speed 10 gives 10 - 10/2.5 = 6.
		pushSpeed = script.Speed - script.Speed / 2.5f;
	}

	void OnTriggerEnter(Collider other){
		if (other.name == "Player" && transform.name == "Blast Right") {
			other.GetComponent<Player>().trapVelocity.x = pushSpeed;
			other.GetComponent<Player>().trapVelocity.y = pushSpeed;
		}
		if (other.name == "Player" && transform.name == "Blast Left") {
			other.GetComponent<Player>().trapVelocity.x = -pushSpeed;
			other.GetComponent<Player>().trapVelocity.y = pushSpeed;
		}
	}
}
