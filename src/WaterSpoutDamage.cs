/*
 * Deals damage to the player while they stay in this trigger, at most once per playerDamageRate
 * seconds. OnTriggerStay starts damagePlayer only when the Player component's CanDamage property
 * is true and no cooldown is running. While damagePlayer waits, its waterIsOn flag blocks new
 * hits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class WaterSpoutDamage : MonoBehaviour
{
	public float playerDamage;
	public float playerDamageRate;
	private GameObject playerScript;
	private bool waterIsOn;

	public WaterSpoutDamage()
	{
		playerDamage = 5f;
		playerDamageRate = 0.5f;
	}

	public virtual void Start()
	{
		playerScript = GameObject.Find("Player");
	}

	public virtual void OnTriggerStay(Collider hit)
	{
		// All three checks must pass. waterIsOn is still true while an earlier damagePlayer call
		// is waiting out its delay.
		if (
			RuntimeServices.EqualityOperator(hit.gameObject.name, "Player")
			&& !waterIsOn
			&& RuntimeServices.EqualityOperator(
				UnityRuntimeServices.GetProperty(playerScript.GetComponent("Player"), "CanDamage"),
				true))
		{
			StartCoroutine(damagePlayer());
		}
	}

	public virtual IEnumerator damagePlayer()
	{
		waterIsOn = true;
		UnityRuntimeServices.Invoke(playerScript.GetComponent("Player"), "DamageAmount", new object[2]{ (object)playerDamage, (object)false }, typeof(MonoBehaviour));
		yield return new WaitForSeconds(playerDamageRate);
		waterIsOn = false;
	}
}
