/*
 * Drives a rising-lava trap. When the player enters this trigger, the parent object starts moving
 * toward a detached Destination point, but only while the activateObject flag is set. An optional
 * door slides to its own target and plays its sound and particles once per rise. When the player's
 * bIsDead flag turns true, or the lava reaches its destination with reset on, two coroutines wait
 * a second and move the lava and door back to their start points. object1 is sent activateYes or
 * activateNo as the lava runs or stops.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LavaMove : MonoBehaviour
{
	public float Speed;
	public GameObject door;
	public Transform doorDestination;
	public GameObject object1;
	public bool reset = true;

	
	private GameObject player;
	private object playerScript;
	/// <summary>
	/// Set by the trigger and cleared only by resetPosition.
	/// </summary>
	private bool startMoving;
	private Transform DestinationSpot;
	private Vector3 OriginSpot;
	private Vector3 doorOrigin;
	private bool playerIsDead = false;
	private bool audioPlayed = false;
	private bool resetting = false;
	private activateObject activateScript;
	
	void Start ()
	{
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		
		DestinationSpot = transform.parent.FindChild("Destination");
		OriginSpot = transform.parent.position;
		activateScript = (activateObject)transform.GetComponent(typeof(activateObject));
	
		if(door!= null)
			doorOrigin = door.transform.position;
		// Detached so the destination keeps its world position instead of moving with the parent
		// it is meant to guide.
		DestinationSpot.parent = null;
		if (doorDestination != null)
			doorDestination.parent = null;
		
		
		if (object1 != null)
			object1.SendMessage("activateNo", true);
	}
	
	
	void Update ()
	{
		if (startMoving == true && activateScript.activate == true)
		{
			// MoveTowards never overshoots, so the parent stops exactly on the destination; with
			// Speed 2 it climbs 2 units per second.
			transform.parent.position = Vector3.MoveTowards(transform.parent.position, DestinationSpot.position, Speed * Time.deltaTime);
		
			if (door!= null)
				door.transform.position = Vector3.MoveTowards(door.transform.position, doorDestination.position, 10 * Time.deltaTime);		
			
			// audioPlayed limits the door sound and particles to once per rise; resetDoorPosition
			// clears it once the door is back.
			if(audioPlayed == false && door !=null && !audio.isPlaying)
			{
				door.audio.Play();
				doorDestination.particleSystem.Play();
				if (object1 != null)
					object1.SendMessage("activateYes", true);
				audioPlayed = true;
			}
			
		}else{
			if (object1 != null)
				object1.SendMessage("activateNo", true);
		}
		
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "bIsDead"), true))
		{
			playerIsDead = true;
		}
		
		// resetting holds until the lava is back, so one reset runs at a time.
		if (!resetting && (playerIsDead == true || (transform.parent.position == DestinationSpot.position && reset == true)))
		{
			resetting = true;
			StartCoroutine(resetPosition());
			if (door!= null)
			{
				StartCoroutine(resetDoorPosition());
			}
		}
		
		// MoveTowards lands exactly on its target, so this becomes true once resetPosition has
		// finished.
		if (transform.parent.position == OriginSpot)
		{
			playerIsDead = false;
		}
	}

	void OnTriggerEnter (Collider hit)
		{
			if (hit.transform.tag == "Player")
			{
				startMoving = true;
			}
		}
	
	IEnumerator resetPosition()
	{
		yield return new WaitForSeconds(1);
		// The rise stops here, so Update no longer pushes the lava and door back up.
		startMoving = false;
		while (transform.parent.position != OriginSpot)
		{
			// Returns at half speed, so Speed 2 comes back at 1 unit per second.
			transform.parent.position = Vector3.MoveTowards(transform.parent.position, OriginSpot, Speed * 0.5f * Time.deltaTime);
			yield return null;
		}
		
		startMoving = false;
		resetting = false;
	}
	
	IEnumerator resetDoorPosition()
	{
		yield return new WaitForSeconds(1);
		if (object1 != null)
			object1.SendMessage("activateNo", true);
		while (door.transform.position != doorOrigin)
		{
			// The door returns at 1 unit per second, slower than the 10 units per second it opened
			// with.
			door.transform.position = Vector3.MoveTowards(door.transform.position, doorOrigin, Time.deltaTime);
			yield return null;
		}
		
		if (door != null && door.transform.position == doorOrigin)
		{
			audioPlayed = false;
		}
	}
	
	/// <summary>
	/// Receivers for SendMessage from other objects; they switch the flag that Update requires
	/// before the lava may rise.
	/// </summary>
	void activateYes(){
		activateScript.activate = true;
	}
	
	void activateNo(){
		activateScript.activate = false;
	}
}
