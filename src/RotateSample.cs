/*
 * Starts an endless iTween ping-pong rotation on x. RotateBy amounts are fractions of a turn, so
 * .25 is 90 degrees.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
	void Start () {
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
