/*
 * Kills the player on contact: when an object named Player enters this trigger, its Player
 * component's healthCur is set to 0 through reflective property access.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class KillPlayerCollision : MonoBehaviour 
{
	private GameObject playerScript;
	// Use this for initialization
	void Start () 
	{
		playerScript = GameObject.Find("Player");
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.name== "Player")
			RuntimeServices.SetProperty(playerScript.GetComponent("Player"), "healthCur", 0);
	}
}
