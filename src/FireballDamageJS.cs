/*
 * Finds the Player object at start and damages it by reflection when it enters this trigger; a
 * Bullet(Clone) entering instead has its particles stopped, its collider disabled and its light
 * range set to zero.
 */
using UnityEngine;
using System.Reflection;

[System.Serializable]
public class FireballDamageJS : MonoBehaviour{
	public int damageAmount;
	private bool dealtDamage;
	private GameObject player;
	private object playerScript;
	public void Start(){
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
	}
	public void OnTriggerEnter(Collider hit){
		if (hit.gameObject == player && !dealtDamage)
		{
			dealtDamage = true;
			MethodInfo damageMethod = playerScript.GetType().GetMethod("DamageAmount");
			// The argument array must match the method's parameters in count and type, or Invoke
			// throws.
			damageMethod.Invoke(playerScript, new object[]{damageAmount, false});
			dealtDamage = false;
		}
		if (hit.gameObject.name == "Bullet(Clone)")
		{
			hit.gameObject.particleSystem.Stop();
			hit.gameObject.collider.enabled = false;
			hit.gameObject.light.range = 0;
		}
	}
}
