/*
 * Damages the player every 0.75 seconds while they stay inside this trigger, and snuffs out
 * bullets that enter it. The trigger callbacks only set inTrigger. Update then starts
 * damagePlayer, whose dealtDamage flag holds off further hits until its wait ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class WindDamageJS : MonoBehaviour
{
	public int damageAmount;
	private bool dealtDamage;
	private GameObject player;
	private object playerScript;
	private bool inTrigger;

	public virtual void Start()
	{
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
	}

	public virtual void Update()
	{
		if (inTrigger && !dealtDamage)
			StartCoroutine_Auto(damagePlayer());
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		// A bullet clone that enters has its particles stopped and its collider and light turned
		// off, but it is not destroyed here.
		if (hit.name == "Bullet(Clone)")
		{
			hit.particleSystem.Stop();
			hit.collider.enabled = false;
			hit.light.enabled = false;
		}
		if (hit.gameObject != player)
			return;
		inTrigger = true;
	}

	/// <summary>
	/// Only the player leaving clears inTrigger.
	/// </summary>
	public virtual void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject == player)
			inTrigger = false;
	}

	public virtual IEnumerator damagePlayer()
	{
		dealtDamage = true;
		UnityRuntimeServices.Invoke(playerScript, "DamageAmount", new object[2]{ (object)damageAmount, (object)false }, typeof(MonoBehaviour));
		yield return new WaitForSeconds(0.75f);
		dealtDamage = false;
	}
}
