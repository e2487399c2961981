/*
 * A candle that is lit once, either by the player pressing "Burn" inside its trigger or by an
 * object named "Bullet(Clone)" entering it. lightCandle starts the torch effects, hides the
 * minimap item and plays the sounds. After one second it increments the static babyCandlesLit,
 * which all candles share, and writes the count to the "GUI Text - Baby Candles" label. When the
 * count reaches 10, the "Checkmark Idols" texture is shown.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BabyCandleLight : MonoBehaviour {
	public ParticleSystem TorchParticle;
	public ParticleSystem TorchStartPS;
	public ParticleSystem TorchShiny;
	public ParticleSystem idolShiny;
	public AudioClip TorchStart;
	public AudioClip TorchUI;
	public AudioClip checkMarkSound;
	public object soundplayed;
	public object UIsoundplayed;
	public static int babyCandlesLit;
	public bool isLit;
	public GUIText message1;
	public GUIText message2;
	private GUITexture checkMark;
	private GUIText Clone1;
	private GUIText Clone2;
	private GameObject player;
	private object playerScript;
	private GUIText babyCandleUI;
	private GUITexture babyCandleUIIcon;
	public Texture keyboardButton;
	public Texture xboxButton;
	private Transform hint;
	private bool buttonPressed;
	private bool playerInTrigger;
	private object miniMapIcon;
	
	public virtual void Start() {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		soundplayed = false;
		UIsoundplayed = false;
		// Each candle's Start sets the shared counter to 0, so the count for the scene begins at
		// zero.
		babyCandlesLit = 0;
		checkMark = GameObject.Find("Checkmark Idols").guiTexture;
		babyCandleUI = GameObject.Find("GUI Text - Baby Candles").guiText;
		babyCandleUIIcon = GameObject.Find("Baby Candle Icon").guiTexture;
		hint = transform.FindChild("Hint 3D");
		hint.renderer.enabled = false;
		// The minimap item is fetched by component name, and its "enabled" property is set by name
		// in lightCandle.
		miniMapIcon = transform.transform.GetComponent("NJGMapItem");
	}

	public virtual void Update() {
		
		// buttonPressed is set at the start of lightCandle and never cleared, so each candle can
		// be lit only once.
		if (playerInTrigger == true && Input.GetButtonDown("Burn") && !buttonPressed) {
			StartCoroutine(lightCandle());
		}
	}

	public virtual void OnTriggerEnter(Collider hit) {
		if (hit.gameObject.name == "Player" && !buttonPressed) {
			hint.renderer.enabled = true;
			playerInTrigger = true;

			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), true))
				hint.renderer.material.mainTexture = keyboardButton;

			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), false))
				hint.renderer.material.mainTexture = xboxButton;
		}

		// A bullet lights the candle even when the player is not in the trigger.
		if (hit.gameObject.name == "Bullet(Clone)" && !buttonPressed)
			StartCoroutine(lightCandle());
	}

	public virtual void OnTriggerExit(Collider hit) {
		// Only the player leaving hides the hint, so a bullet passing out of the trigger leaves it
		// as it is.
		if (hit.gameObject.name != "Player") return;
		playerInTrigger = false;
		hint.renderer.enabled = false;
	}

	public virtual IEnumerator lightCandle() {
		hint.renderer.enabled = false;
		buttonPressed = true;
		TorchParticle.Play();
		TorchStartPS.Play();
		TorchShiny.Stop();
		RuntimeServices.SetProperty(miniMapIcon, "enabled", false);
		AudioSource.PlayClipAtPoint(TorchStart, transform.position, 0.3f);
		UIsoundplayed = true;
		babyCandleUIIcon.animation.Play();
		AudioSource.PlayClipAtPoint(TorchUI, new Vector3(0, 0, 0), 0.4f);
		yield return new WaitForSeconds(1);
		// The count rises only after the one-second wait. For example, when the tenth candle is
		// lit the count goes from 9 to 10, the label shows "10" and the checkmark test below
		// passes.
		babyCandlesLit++;
		babyCandleUI.text = babyCandlesLit.ToString();

		// idolShiny is optional. When it is set, it plays for one second and is paused, which
		// delays the checkmark test by that second.
		if (idolShiny != null) {
			idolShiny.Play();
			yield return new WaitForSeconds(1);
			idolShiny.Pause();
		}

		// The enabled check keeps the checkmark animation and sound from playing twice. The test
		// is == 10, so the checkmark is only triggered when the count equals exactly 10.
		if (babyCandlesLit == 10 && !checkMark.guiTexture.enabled) {
			checkMark.animation.Play();
			checkMark.guiTexture.enabled = true;
			AudioSource.PlayClipAtPoint(checkMarkSound, new Vector3(0, 0, 0), 0.4f);
		}
	}
}
