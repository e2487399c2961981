// Stand-in for Unity's Twirl image effect (a camera post-effect). The game sets its angle and
// enabled; it draws nothing.
using UnityEngine;

public class TwirlEffect : MonoBehaviour {
	public float angle = 50f;
}
