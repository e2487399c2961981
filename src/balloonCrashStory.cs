/*
 * Plays a one-time crash sequence when an object tagged Balloon enters the trigger. It runs
 * thunder and repeated camera shakes, a fade out and the crash sound, then moves the player to
 * spawnPoint while the screen is dark and fades back in, all paced by WaitForSeconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class balloonCrashStory : MonoBehaviour 
{
	public GameObject spawnPoint;
	public AudioSource effectSound;
	public AudioSource thunder;
	public AudioSource balloonCrash;
	
	private GameObject player;
	private Camera MainCamera;
	private bool eventStarted;
	
	public void Start ()
	{
		player = GameObject.Find("Player");
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
	}
	
	public IEnumerator OnTriggerEnter (Collider hit)
	{
		if(eventStarted == false && hit.transform.tag == "Balloon")
		{
			// Set before the first yield so that later entries during the sequence do not start it
			// again.
			eventStarted = true;
			thunder.Play();
			camShake();
			yield return new WaitForSeconds(1);
			camShake();
			yield return new WaitForSeconds(1);
			camShake();
			((FadeInOut)MainCamera.GetComponent("FadeInOut")).fadeOut();
			yield return new WaitForSeconds(0.5f);
			balloonCrash.Play();
			camShake();
			yield return new WaitForSeconds(2);
			player.transform.position = spawnPoint.transform.position;
			yield return new WaitForSeconds(2);
			((FadeInOut)MainCamera.GetComponent("FadeInOut")).fadeIn();
		}
	}
	
	public void camShake()
	{
		((CameraShake)MainCamera.GetComponent("CameraShake")).Shake();
	}
	
}
