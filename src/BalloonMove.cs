/*
 * Moves the balloon through its rigidbody from a stored velocity on each physics step. That
 * velocity gains −0.2 on y per step and keeps 96% of x, and it is read back from the rigidbody
 * clamped to speed 4. FreezeBalloon makes the body kinematic. deathWait respawns it after 3 s,
 * with the collider off for 5 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BalloonMove : MonoBehaviour {
	public Transform spawnPoint;
	public Transform Platform;
	public Vector3 velocity;
	private GameObject player;
	public bool FreezeBalloon;
	private bool slowDownBalloon;

	public virtual void Start() {
		player = GameObject.Find("Player");
		// Detaching spawnPoint keeps it fixed in world space while the balloon moves.
		spawnPoint.parent = null;
	}

	public virtual void FixedUpdate() {
		velocity.y = velocity.y - 0.2f;
		velocity.x = velocity.x * 0.96f;
		
		if (!FreezeBalloon) {
			transform.transform.rigidbody.isKinematic = false;
			this.rigidbody.velocity = velocity;
		} else {
			transform.transform.rigidbody.isKinematic = true;
		}

		// Reading back the rigidbody's velocity lets collisions affect the next step.
		velocity = Vector3.ClampMagnitude(this.rigidbody.velocity, 4);
	}

	public virtual IEnumerator deathWait() {
		yield return new WaitForSeconds(3);
		transform.position = spawnPoint.position;
		transform.transform.collider.enabled = false;
		yield return new WaitForSeconds(5);
		transform.transform.collider.enabled = true;
	}
}
