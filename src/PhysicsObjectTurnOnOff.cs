using UnityEngine;
using System.Collections;

//made for a very specific need, so it probably wont transfer well.

[System.Serializable]
public class PhysicsObjectTurnOnOff : MonoBehaviour {
	//for sync problems, added this timer
	public float timer = 0.25f;
	
	private bool soundPlayed = false;
	
	/// <summary>
	/// Plays a sound and the parent animation, then after timer seconds turns the parent into a
	/// falling physics body, once only.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider hit) {
		if(hit.gameObject.name == "Player" && soundPlayed == false)
		{
			//sound for the thing.
			audio.Play();
			transform.parent.animation.Play();
			
			//wait a quarter. let the animation take effect
			yield return new WaitForSeconds(timer);
			
			// Gravity and physics start only after the delay so the animation can take effect
			// first.
			transform.parent.rigidbody.useGravity = true;
			transform.parent.rigidbody.isKinematic = false;
			
			soundPlayed = true;
		}
	}
}
