/*
 * A switch the player flips with the "Burn" button while standing in its trigger. Start caches the
 * "Hint 3D" child, the player's "Player" script, the main camera's "CameraAttributes" script and
 * object1's "activateObject" script, and Update and both coroutines rely on these. The "activate"
 * value on object1's script decides the direction: if true, turnOff runs; if false, turnOn runs.
 * Each coroutine freezes the player, points the camera at object1, sends one message to each
 * linked object, then gives the camera back to the player. buttonPressed is cleared only in
 * OnTriggerExit, so each visit to the trigger allows a single toggle.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ActivationSwitch : MonoBehaviour {
	public ParticleSystem lightColor;
	public AudioClip activeSound;
	public GameObject object1;
	public GameObject object2;
	public GameObject object3;
	public GameObject object4;
	public GameObject object5;
	public GameObject object6;
	public string messageText1;
	public string messageText2;
	public GUIText message1;
	public GUIText message2;
	public Texture keyboardButton;
	public Texture xboxButton;
	public Vector3 control1Pos;
	public Vector3 control2Pos;
	public GUITexture hintBackground;
	GUITexture hintClone;
	GUIText Clone1;
	GUIText Clone2;
	GUITexture Clone3;
	GUITexture Clone4;
	Camera ActivateCamera;
	Camera MainCamera;
	private GameObject player;
	private bool messageDisplayed;
	private bool buttonPressed;
	private bool playerInTrigger;
	private object playerScript;
	private object camMainScript;
	private object objectScript;
	private Transform hint;
	
	public virtual void Start() {
		// The hint must be a direct child named "Hint 3D"; if it is missing, FindChild returns
		// null and the next line throws.
		hint = transform.FindChild("Hint 3D");
		hint.renderer.enabled = false;
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		camMainScript = MainCamera.GetComponent("CameraAttributes");
		// Only object1's script is read, so object1 must be assigned, and its state sets the
		// direction for all six objects.
		objectScript = object1.GetComponent("activateObject");
	}

	public virtual void Update() {
		
		// GetButtonDown is true only on the frame the button goes down, and buttonPressed blocks
		// any further press until the player leaves.
		if (playerInTrigger == true && Input.GetButtonDown("Burn") && !buttonPressed) {
			// "activate" is looked up by name at run time; a value that is neither true nor false
			// starts neither coroutine.
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(objectScript, "activate"), true)) {
				StartCoroutine(turnOff());
			} else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(objectScript, "activate"), false)) {
				StartCoroutine(turnOn());
			}
		}
	}

	public virtual void OnTriggerEnter(Collider hit) {
		// messageDisplayed stops a second entry from re-arming the switch until OnTriggerExit
		// clears it.
		if (hit.gameObject.name == "Player" && Clone1 == null && !messageDisplayed) {
			hint.renderer.enabled = true;
			playerInTrigger = true;

			// The two checks are separate, so a "keyboardInput" value that is neither true nor
			// false leaves the hint texture unchanged.
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), true))
				hint.renderer.material.mainTexture = keyboardButton;

			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), false))
				hint.renderer.material.mainTexture = xboxButton;

			messageDisplayed = true;
		}
	}

	/// <summary>
	/// The handler takes no collider, so any object leaving the trigger resets all of the switch's
	/// state, not just the player.
	/// </summary>
	public virtual void OnTriggerExit() {
		hint.renderer.enabled = false;
		playerInTrigger = false;
		messageDisplayed = false;
		buttonPressed = false;
		Destroy(Clone1);
		Destroy(Clone2);
		Destroy(Clone3);
		Destroy(Clone4);
		Destroy(hintClone);
	}

	/// <summary>
	/// Timeline from the press: at 0 s the light turns red and the player is frozen; at 1.5 s (1 +
	/// 0.5) the camera targets object1; at 2.5 s activateNo is sent; at 5 s (2.5 + 2 + 0.5) the
	/// camera and player are restored.
	/// </summary>
	public virtual IEnumerator turnOff() {
		buttonPressed = true;
		hint.renderer.enabled = false;
		this.audio.PlayOneShot(activeSound);
		lightColor.startColor = Color.red;
		RuntimeServices.SetProperty(playerScript, "GameOver", true);
		RuntimeServices.SetProperty(playerScript, "CanDamage", false);
		Destroy(Clone1);
		Destroy(Clone2);
		Destroy(Clone3);
		Destroy(Clone4);
		Destroy(hintClone);
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(0.5f);
		// object2 to object6 can be left empty, because each send below is skipped when its object
		// is null.
		RuntimeServices.SetProperty(camMainScript, "target", object1.transform);
		yield return new WaitForSeconds(1);

		if (object1 != null)
			object1.SendMessage("activateNo", true);

		if (object2 != null)
			object2.SendMessage("activateNo", true);

		if (object3 != null)
			object3.SendMessage("activateNo", true);

		if (object4 != null)
			object4.SendMessage("activateNo", true);

		if (object5 != null)
			object5.SendMessage("activateNo", true);

		if (object6 != null)
			object6.SendMessage("activateNo", true);

		yield return new WaitForSeconds(2);
		yield return new WaitForSeconds(0.5f);
		RuntimeServices.SetProperty(camMainScript, "target", player.transform);
		RuntimeServices.SetProperty(playerScript, "GameOver", false);
		RuntimeServices.SetProperty(playerScript, "CanDamage", true);
		// The hint is shown again, but buttonPressed stays true, so pressing does nothing until
		// the player exits and re-enters.
		hint.renderer.enabled = true;
	}

	/// <summary>
	/// Same timing as turnOff.
	/// </summary>
	public virtual IEnumerator turnOn() {
		buttonPressed = true;
		hint.renderer.enabled = false;
		this.audio.PlayOneShot(activeSound);
		// Green marks the on state, and turnOff uses red.
		lightColor.startColor = Color.green;
		RuntimeServices.SetProperty(playerScript, "GameOver", true);
		RuntimeServices.SetProperty(playerScript, "CanDamage", false);
		Destroy(Clone1);
		Destroy(Clone2);
		Destroy(Clone3);
		Destroy(Clone4);
		Destroy(hintClone);
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(0.5f);
		RuntimeServices.SetProperty(camMainScript, "target", object1.transform);
		yield return new WaitForSeconds(1);

		// Sends activateYes where turnOff sends activateNo.
		if (object1 != null)
			object1.SendMessage("activateYes", true);

		if (object2 != null)
			object2.SendMessage("activateYes", true);

		if (object3 != null)
			object3.SendMessage("activateYes", true);

		if (object4 != null)
			object4.SendMessage("activateYes", true);

		if (object5 != null)
			object5.SendMessage("activateYes", true);

		if (object6 != null)
			object6.SendMessage("activateYes", true);

		yield return new WaitForSeconds(2);
		yield return new WaitForSeconds(0.5f);
		RuntimeServices.SetProperty(camMainScript, "target", player.transform);
		RuntimeServices.SetProperty(playerScript, "GameOver", false);
		RuntimeServices.SetProperty(playerScript, "CanDamage", true);
		hint.renderer.enabled = true;
	}
}
