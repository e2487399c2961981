/*
 * Spotlight that catches the Player when they enter its trigger while not hidden. On a catch it
 * freezes the sweeping light animation and shows the spotted texture, then after one second shows
 * the found texture, plays audio and sets playerInTrigger. Update compares that flag with itIsOn
 * and sends activateYes, or later activateNo, to each assigned object once per change. Leaving the
 * trigger waits one second, clears the flag, restores the sweep speed and puts the original
 * texture back.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LighthouseSpotlight : MonoBehaviour {
	
	public float lightSpeed = 1;
	
	public GameObject bullet;
	public GameObject object1;
	public GameObject object2;
	public GameObject object3;
	public GameObject object4;
	public GameObject object5;
	public GameObject object6;
	
	public Texture spottedTexture;
	public Texture foundTexture;
	private Texture originalTexture;
	private GameObject bulletClone;
	private bool playerInTrigger = false;
	/// <summary>
	/// Last state sent to the objects; Update sends messages only when this differs from
	/// playerInTrigger.
	/// </summary>
	private bool itIsOn = false;
	
	private GameObject player;
	private dynamic playerScript;
	private object objectScript;

	// Use this for initialization
	public void Start () {
		
		player = GameObject.Find("Player");
		// Held as dynamic so that Hidden can be read in OnTriggerEnter by name.
		playerScript = player.GetComponent("Player");
		if(object1 != null)
			objectScript = object1.GetComponent("activateObject");
		
		//for use changing the texture on the light cone mesh.
		originalTexture = transform.renderer.material.mainTexture;
	}
	
	// Update is called once per frame
	public void Update () {
		
		//if player is in lighthouse trigger
		if(playerInTrigger == true && itIsOn == false)
		{
			itIsOn = true;
			if(object1 != null)
				object1.SendMessage("activateYes", true);
			if(object2 != null)
				object2.SendMessage("activateYes", true);
			if(object3 != null)
				object3.SendMessage("activateYes", true);
			if(object4 != null)
				object4.SendMessage("activateYes", true);
			if(object5 != null)
				object5.SendMessage("activateYes", true);
			if(object6 != null)
				object6.SendMessage("activateYes", true);
		}
		else if (playerInTrigger == false && itIsOn == true)
		{
			itIsOn = false;
			if(object1 != null)
				object1.SendMessage("activateNo", true);
			if(object2 != null)
				object2.SendMessage("activateNo", true);
			if(object3 != null)
				object3.SendMessage("activateNo", true);
			if(object4 != null)
				object4.SendMessage("activateNo", true);
			if(object5 != null)
				object5.SendMessage("activateNo", true);
			if(object6 != null)
				object6.SendMessage("activateNo", true);
		}
	}
	
	public void OnTriggerEnter(Collider hit)
	{
		// The playerInTrigger check stops a player who is already caught from being caught again.
		if (hit.gameObject == player && playerScript.Hidden == false && playerInTrigger == false)
			StartCoroutine(turnOn());
	}
	
	public void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject == player)
			StartCoroutine(turnOff());
	}
	
	public IEnumerator turnOn () {
			// A speed of 0 holds the sweep where it is while the player is caught, and turnOff
			// sets it back to lightSpeed.
			animation["Lighthouse Light Animation"].speed = 0;
			
			transform.renderer.material.mainTexture = spottedTexture;
			yield return new WaitForSeconds (1);
			
			audio.Play();
			transform.renderer.material.mainTexture = foundTexture;
		
			// Set only after the delay, so Update broadcasts activateYes after the found texture
			// and sound.
			playerInTrigger = true;
	}	
	
	
	public IEnumerator turnOff () {
			// This matches the one-second delay in turnOn before Update sees the flag drop and
			// sends activateNo.
			yield return new WaitForSeconds (1);
			
			playerInTrigger = false;
			
			animation["Lighthouse Light Animation"].speed = lightSpeed;
			transform.renderer.material.mainTexture = originalTexture;
	}
}
