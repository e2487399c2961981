/*
 * While the object named Player stays in this trigger and its CanDamage is true, a coroutine deals
 * playerDamage, then fireIsOn blocks further hits for playerDamageRate seconds.
 */
using UnityEngine;
using System.Collections;

public class FireDamage : MonoBehaviour {
	
	public float playerDamage = 5f;
	public float playerDamageRate = 0.5f;
	private GameObject playerScript;
	private bool fireIsOn = false;
	


	// Use this for initialization

	
	void Start () {
		playerScript = GameObject.Find("Player");
	}
	
	void OnTriggerStay (Collider hit) {

		if (hit.gameObject.name == "Player" && fireIsOn == false)
			if (((Player)playerScript.GetComponent("Player")).CanDamage == true)
				StartCoroutine(damagePlayer());

	}

	IEnumerator damagePlayer() {
		fireIsOn = true; 
		((Player)playerScript.GetComponent("Player")).DamageAmount((int)playerDamage, false);
		yield return new WaitForSeconds(playerDamageRate);
		fireIsOn = false;
	}
}
