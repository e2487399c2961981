/*
 * Toggles up to six linked objects when a bullet enters this trigger. OnTriggerEnter plays a sound
 * and sets a flag. The next Update reads object1's activateObject state and starts turnOff or
 * turnOn. Either sequence plays the light's particles, sets the player's GameOver and clears
 * CanDamage, then points the camera at object1. It sends activateNo or activateYes to each
 * assigned object, then returns the camera to the player and restores both flags after about 4 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ActivationHole : MonoBehaviour {
	public GameObject object1;
	public GameObject object2;
	public GameObject object3;
	public GameObject object4;
	public GameObject object5;
	public GameObject object6;
	
	Camera MainCamera;
	GameObject player;
	/// <summary>
	/// Set by a bullet hit and handled on the next Update.
	/// </summary>
	bool fireBallInHole;
	Player playerScript;
	CameraAttributes camMainScript;
	Transform particleStart;
	
	public virtual void Start () {
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		player = GameObject.Find("Player");
		particleStart = transform.FindChild("Light");
		playerScript = (Player)player.GetComponent("Player");
		camMainScript = (CameraAttributes)MainCamera.GetComponent("CameraAttributes");
	}
	
	public virtual void Update () {
		if(fireBallInHole == true)
		{
			// Cleared first so that one bullet starts only one sequence.
			fireBallInHole = false;
		//if objects being manipulated is on	
			if(((activateObject)object1.GetComponent("activateObject")).activate == true)
			StartCoroutine(turnOff());
			else if(((activateObject)object1.GetComponent("activateObject")).activate == false)
			StartCoroutine(turnOn());
		}
	}
	
	public virtual void OnTriggerEnter (Collider hit) {
		if(hit.gameObject.name == "Bullet(Clone)")
		{
			audio.Play();
			fireBallInHole = true;
		}
	}
	
	public virtual IEnumerator turnOff()
	{
		particleStart.particleSystem.Play();
		playerScript.GameOver = true;
		playerScript.CanDamage = false;
		
		yield return new WaitForSeconds(1.5f);		
		
		// The camera holds on object1 for 1 s before the messages go out, then for 1.5 s after.
		camMainScript.target = object1.transform;
		
		yield return new WaitForSeconds(1);
		
		// Null checks let unused slots stay empty.
		if(object1!=null)
		object1.SendMessage("activateNo", true);
		if(object2!=null)
		object2.SendMessage("activateNo", true);
		if(object3!=null)
		object3.SendMessage("activateNo", true);
		if(object4!=null)
		object4.SendMessage("activateNo", true);
		if(object5!=null)
		object5.SendMessage("activateNo", true);
		if(object6!=null)
		object6.SendMessage("activateNo", true);
		
		yield return new WaitForSeconds(1.5f);		
		
		//return to the player
		camMainScript.target = player.transform;
		playerScript.GameOver = false;
		playerScript.CanDamage = true;
	}
	public virtual IEnumerator turnOn()
	{
		particleStart.particleSystem.Play();
		playerScript.GameOver = true;
		playerScript.CanDamage = false;
		
		yield return new WaitForSeconds(1.5f);		
		
		// Same timing as turnOff: 1.5 s, then 1 s on object1 before the messages, then 1.5 s more.
		camMainScript.target = object1.transform;
		
		yield return new WaitForSeconds(1);
		
		if(object1!=null)
		object1.SendMessage("activateYes", true);
		if(object2!=null)
		object2.SendMessage("activateYes", true);
		if(object3!=null)
		object3.SendMessage("activateYes", true);
		if(object4!=null)
		object4.SendMessage("activateYes", true);
		if(object5!=null)
		object5.SendMessage("activateYes", true);
		if(object6!=null)
		object6.SendMessage("activateYes", true);
		
		yield return new WaitForSeconds(1.5f);		
		
		//return to the player
		camMainScript.target = player.transform;
		playerScript.GameOver = false;
		playerScript.CanDamage = true;	
	}
}
