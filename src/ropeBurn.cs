/*
 * Makes a rope burn and then vanish. It ignites when the player stands in its trigger and presses
 * Burn, or when a damage object with a listed name enters. While the player is inside, hint texts
 * and one of two button images are shown, picked by the player's keyboardInput property, and they
 * are removed when the player leaves. The trigger callbacks set flags that Update reads each frame
 * to start the increaseFlames and destroyRope coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class ropeBurn : MonoBehaviour {

	public float destroyTime = 2;
	public float timer = 1.5f;
	public string messageText1;
	public string messageText2;
	public GUIText message1;
	public GUIText message2;
	public GUITexture button1;
	public GUITexture button2;
	public Vector3 control1Pos;
	public Vector3 control2Pos;
	public GUITexture hintBackground;	
	private GUITexture hintClone;

	private GUIText Clone1;
	private GUIText Clone2;
	private GUITexture Clone3;
	private GUITexture Clone4;

	private Camera MainCamera;

	private GameObject player;
	private bool messageDisplayed;
	private bool buttonPressed;
	private bool playerInTrigger;
	
	private object playerScript;
	private object camMainScript;
	private object objectScript;
	
	private bool fireInTrigger;
	private bool ropeIsOnFire;
	private GameObject fireTrigger;
	
	public virtual void Start () {
		player = GameObject.Find("Player");
		fireTrigger = transform.parent.FindChild("Rope Fire Trigger").gameObject;
		playerScript = player.GetComponent("Player");	
		// Scales emission by the parent's height. A base rate of 10 on a rope with a y scale of 3
		// emits 30.
		transform.particleSystem.emissionRate = transform.particleSystem.emissionRate * transform.parent.localScale.y;
		fireTrigger.particleSystem.emissionRate = fireTrigger.particleSystem.emissionRate * transform.parent.localScale.y;
	}
	
	public virtual void Update () {
		// The final OR binds loosest, so fireInTrigger alone starts the flames without the player
		// or the button.
		if((playerInTrigger==true)&&(Input.GetButtonDown("Burn"))&&(buttonPressed==false)||(fireInTrigger==true)) StartCoroutine(increaseFlames());
		if(ropeIsOnFire==true) StartCoroutine(destroyRope());
	}

	public virtual void OnTriggerEnter (Collider hit) {
		// Clone1 and messageDisplayed stop repeated entries from stacking duplicate hints.
		if ((hit.gameObject.name == "Player")&&(Clone1==null)&&(!messageDisplayed)) {
			playerInTrigger = true;
			Clone1 = (GUIText)Instantiate(message1);
			Clone1.text = messageText1;
			Clone2 = (GUIText)Instantiate(message2);
			Clone2.text = messageText2;
			// Only one of the two button images appears, chosen by whether the player's
			// keyboardInput property is false or true.
			if ((button1 != null)&&(object.Equals(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), false))) Clone3 = (GUITexture)Instantiate(button1, control1Pos, Quaternion.identity);			
			if ((button2 != null)&&(object.Equals(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), true))) Clone4 = (GUITexture)Instantiate(button2, control2Pos, Quaternion.identity);			
			if (hintBackground != null) 
			{
				hintClone = (GUITexture)Instantiate(hintBackground);
				hintClone.transform.localScale = new Vector3(0.25f,0.15f,1);
			}
			messageDisplayed = true;
		}
		// Damage sources are matched by exact object name. The list includes "Rope Fire Trigger",
		// so a burning rope can ignite a neighbouring one.
		if (ropeIsOnFire==false) if ((hit.gameObject.name == "Bullet(Clone)")||(hit.gameObject.name == "Fire Damage")||(hit.gameObject.name == "TNT Damage Area Large(Clone)")||(hit.gameObject.name == "TNT Damage Area Med(Clone)")||(hit.gameObject.name == "Flame Trap")||(hit.gameObject.name == "Rope Fire Trigger"))
		{
			ropeIsOnFire = true;
			fireInTrigger = true;
		}
	}

	/// <summary>
	/// Runs for the player leaving and clears every hint.
	/// </summary>
	public virtual void OnTriggerExit (Collider hit) {
		if (hit.gameObject.name != "Player") return;
		playerInTrigger = false;
		// Clearing messageDisplayed lets the hints appear again on the next entry.
		messageDisplayed = false;
		buttonPressed = false;
		Destroy(Clone1);
		Destroy(Clone2);
		Destroy(Clone3);
		Destroy(Clone4);
		Destroy(hintClone);
	}

	public virtual IEnumerator increaseFlames ()
	{
		// Setting this flag makes Update also start destroyRope.
		ropeIsOnFire = true;
		if(!audio.isPlaying) audio.Play();
		transform.particleSystem.Play();
		transform.light.enabled = true;
		fireTrigger.particleSystem.Play();
		// After the timer delay (1.5 seconds by default), the fire trigger is activated so it can
		// reach nearby ropes.
		yield return new WaitForSeconds(timer);
		fireTrigger.transform.active = true;		
	}

	public virtual IEnumerator destroyRope ()
	{
		// With the defaults, emission stops after 2 seconds and the parent is destroyed 1.5
		// seconds later, 3.5 seconds in all.
		yield return new WaitForSeconds (destroyTime);
		transform.particleSystem.loop = false;
		transform.particleSystem.emissionRate = 0;
		fireTrigger.particleSystem.loop = false;
		fireTrigger.particleSystem.emissionRate = 0;
		transform.parent.renderer.enabled = false;
		transform.light.enabled = false;
		yield return new WaitForSeconds (1.5f);
		// Destroying the parent also removes this object and its sibling fire trigger.
		Destroy(transform.parent.gameObject);
	}
}
