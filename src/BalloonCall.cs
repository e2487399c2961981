/*
 * A call station that brings the balloon back. Update measures the balloon's distance each frame.
 * While the player is in the trigger and the balloon is more than 15 units away, holding "Burn"
 * moves the balloon to this station's SpawnPoint and plays the smoke, fireworks and sound. It also
 * lights the lantern for one second and ramps the fire light up and then down through LightOn and
 * LightOff. It also makes this SpawnPoint the balloon's respawn point in BalloonMove.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BalloonCall : MonoBehaviour {
	public string messageText1;
	public string messageText2;
	public GUIText message1;
	public GUIText message2;
	public Texture keyboardButton;
	public Texture xboxButton;
	public Vector3 control1Pos;
	public Vector3 control2Pos;
	public GUITexture hintBackground;
	public AudioClip firework;
	public Texture lanternLitTexture;
	public Texture lanternUnlitTexture;
	GUIText Clone1;
	GUIText Clone2;
	GUITexture Clone3;
	GUITexture Clone4;
	GUITexture hintClone;
	private Transform fire;
	private ParticleSystem fireworks;
	private ParticleSystem smoke;
	private Transform lantern;
	private Light lanternLight;
	private Transform spawnPoint;
	private GameObject balloon;
	private GameObject player;
	private bool playerDead;
	private BalloonMove balloonScript;
	private Light fireLight;
	private bool balloonInRange;
	private Collider[] Colliders;
	private float balloonRange;
	private bool audioPlayed;
	private bool messageDisplayed;
	private object playerScript;
	private Transform hint;
	
	public virtual void Start() {
		hint = transform.FindChild("Hint 3D");
		hint.renderer.enabled = false;
		balloon = GameObject.FindWithTag("Balloon");
		player = GameObject.Find("Player");
		fire = transform.FindChild("Fireworks");
		fireworks = (ParticleSystem)fire.GetComponent(typeof(ParticleSystem));
		smoke = transform.FindChild("Smoke Particle System").particleSystem;
		lantern = transform.FindChild("lantern");
		lanternLight = lantern.transform.FindChild("Point light").light;
		playerScript = player.GetComponent("Player");
		balloonScript = (BalloonMove)balloon.GetComponent(typeof(BalloonMove));
		fireLight = (Light)fire.GetComponent(typeof(Light));
		spawnPoint = transform.FindChild("SpawnPoint");
	}

	public virtual void Update() {
		balloonRange = Vector3.Distance(transform.position, balloon.transform.position);

		// The threshold is inclusive: at 20 units away a call is allowed, while at exactly 15
		// units the balloon counts as in range and the call is refused.
		if (balloonRange <= 15)
			balloonInRange = true;
		else
			balloonInRange = false;
	}

	/// <summary>
	/// This runs as a coroutine on every physics step the player stays inside, so holding "Burn"
	/// can start several overlapping runs.
	/// </summary>
	public virtual IEnumerator OnTriggerStay(Collider hit) {

		if (hit.gameObject == player && Clone1 == null && !balloonInRange && !messageDisplayed) {
			hint.transform.renderer.enabled = true;
			messageDisplayed = true;
				
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), true))
				hint.renderer.material.mainTexture = keyboardButton;
			else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "keyboardInput"), false))
				hint.renderer.material.mainTexture = xboxButton;
		}

		// GetButton stays true for as long as the button is held, unlike GetButtonDown, so this
		// branch can fire on many steps in a row.
		if (hit.gameObject == player && Input.GetButton("Burn") && !balloonInRange) {
			hint.renderer.enabled = false;
			Destroy(Clone1);
			Destroy(Clone2);
			Destroy(Clone3);
			Destroy(Clone4);
			Destroy(hintClone);

			// audioPlayed keeps overlapping runs from stacking the firework sound until the run's
			// delayed reset below.
			if (!audioPlayed) {
				audio.PlayOneShot(firework);
				audioPlayed = true;
			}

			smoke.Play();
			fireworks.Play();
			lantern.renderer.material.mainTexture = lanternLitTexture;
			lanternLight.active = true;
			StartCoroutine(LightOn());
			balloon.transform.position = spawnPoint.transform.position;
			balloon.transform.collider.enabled = false;
			// BalloonMove.deathWait respawns at spawnPoint, so after a call this station becomes
			// the balloon's respawn location.
			balloonScript.spawnPoint = spawnPoint;
			yield return new WaitForSeconds(1);
			balloon.transform.collider.enabled = true;
			lantern.renderer.material.mainTexture = lanternUnlitTexture;
			lanternLight.active = false;
			// LightOff is started one second after LightOn and waits two more seconds itself, so
			// the fall begins about 3 s after the rise began and after the rise has ended.
			StartCoroutine(LightOff());
			audioPlayed = false;
		}
	}

	/// <summary>
	/// The handler takes no collider, so any object leaving the trigger unlights the lantern and
	/// re-arms the prompt.
	/// </summary>
	public virtual void OnTriggerExit() {
		hint.renderer.enabled = false;
		Destroy(Clone1);
		Destroy(Clone2);
		Destroy(Clone3);
		Destroy(Clone4);
		Destroy(hintClone);
		lantern.renderer.material.mainTexture = lanternUnlitTexture;
		lanternLight.active = false;
		messageDisplayed = false;
	}

	/// <summary>
	/// Adds 1 to the intensity every frame until about one second has passed. At 60 fps this raises
	/// the intensity by about 60.
	/// </summary>
	public virtual IEnumerator LightOn() {
		float t = 0;
		
		while (t < 1.0f) {
			t += Time.deltaTime;
			fireLight.intensity = fireLight.intensity + 1;
			yield return null;
		}
	}

	/// <summary>
	/// Starts fading after 2 s at 1 per frame, the rise rate, so at a steady frame rate the light
	/// returns to its starting intensity after a full cycle.
	/// </summary>
	public virtual IEnumerator LightOff() {
		yield return new WaitForSeconds(2);
		float t = 0;
		
		while (t < 1.0f) {
			t += Time.deltaTime;
			fireLight.intensity = fireLight.intensity - 1;
			yield return null;
		}
	}
}
