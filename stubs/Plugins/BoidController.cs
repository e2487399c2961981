// Stand-in for the boid flocking add-on's controller (third-party), written from FlockLookAt's call:
// flockCenter, the mean position of its child boids relative to the controller.
using UnityEngine;

public class BoidController : MonoBehaviour {
	public Vector3 flockCenter {
		get {
			Vector3 sum = Vector3.zero;
			if (transform.childCount == 0) return sum;
			foreach (Transform boid in transform) sum += boid.position - transform.position;
			return sum / transform.childCount;
		}
	}
}
