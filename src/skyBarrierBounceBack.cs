/*
 * Pushes the balloon back while it stays inside this trigger by adding fixed amounts to its
 * velocity, with a bump sound.
 */
using UnityEngine;

public class skyBarrierBounceBack : MonoBehaviour {

	private GameObject balloon;
	private bool slowDownBalloon;
	BalloonMove balloonScript;
	
	public float pushHorizontal;
	public float pushVerical;
	bool soundplayed = false;
	public AudioSource bumpSound;
	
	// Use this for initialization
	public virtual void Start () {
		balloon = GameObject.FindWithTag("Balloon");
		balloonScript = (BalloonMove)balloon.GetComponent("BalloonMove");
	
	}
	
	public virtual void OnTriggerStay (Collider hit)
	{
	 if(hit.gameObject.tag == "Balloon")
	 {
		// Runs every physics step of overlap, so the push accumulates: 0.1 per step over 10 steps
		// adds 1.0.
		balloonScript.velocity.x = balloonScript.velocity.x + pushHorizontal;
		balloonScript.velocity.y = balloonScript.velocity.y + pushVerical;
		
		// Checked so the clip is not restarted each step.
		if(!bumpSound.isPlaying)
			bumpSound.Play();
		 
		soundplayed = true;
	
	 }
	
	}
	
	public virtual void OnTriggerExit (Collider hit)
	{
	 if(hit.gameObject.tag == "Balloon")
	 {
	 	soundplayed = false;
	 }
	
	}
}
