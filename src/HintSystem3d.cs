/*
 * Shows a button hint on this object's renderer while the object named "Player" is inside its
 * trigger, picking the keyboard or controller texture from the player script's keyboardInput
 * property on entry. While the player is inside, pressing an enabled input hides the hint and
 * stops the child "Hint Particle" from looping. Once set, buttonPressed keeps the hint from
 * reappearing on later entries. Start must run first, since it caches the script that
 * OnTriggerEnter reads.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class HintSystem3d : MonoBehaviour
{
	public Texture keyboardButton;

	public Texture xboxButton;

	public bool AButton;

	public bool BButton;

	public bool XButton;

	public bool YButton;

	private bool hintDisplayed;

	private GameObject player;

	private object playerScript;

	private bool buttonPressed;

	private bool playerInTrigger;

	public HintSystem3d()
	{
	}

	public virtual void Start()
	{
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		renderer.enabled = false;
		return;
	}

	public virtual void Update()
	{
		if (playerInTrigger == true) 
		{
			// Only the first match runs, checked in the order Burn, Push, Shoot, Jump, and an
			// input counts only if its flag is set.
			if (Input.GetButton("Burn") && XButton == true) 
			{
				buttonPressed = true;
				renderer.enabled = false;
				transform.FindChild("Hint Particle").particleSystem.loop = false;
			}
			else if (Input.GetButton("Push") && YButton == true) 
			{
				buttonPressed = true;
				renderer.enabled = false;
				transform.FindChild("Hint Particle").particleSystem.loop = false;
			}
			else if (Input.GetButton("Shoot") && BButton == true) 
			{
				buttonPressed = true;
				renderer.enabled = false;
				transform.FindChild("Hint Particle").particleSystem.loop = false;
			}
			else if (Input.GetButton("Jump") && AButton == true) 
			{
				buttonPressed = true;
				renderer.enabled = false;
				transform.FindChild("Hint Particle").particleSystem.loop = false;
			}
		}
		return;
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.name == "Player" && !hintDisplayed && !buttonPressed) 
		{
			playerInTrigger = true;
			renderer.enabled = true;
			// keyboardInput is read late-bound, and any value other than true or false leaves the
			// texture unchanged.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), true)) 
			{
				renderer.material.mainTexture = keyboardButton;
			}
			else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), false)) 
			{
				renderer.material.mainTexture = xboxButton;
			}
		}
		return;
	}

	public virtual void OnTriggerExit()
	{
		// With no collider parameter, any object leaving clears the state and hides the hint, not
		// only the player.
		playerInTrigger = false;
		renderer.enabled = false;
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
