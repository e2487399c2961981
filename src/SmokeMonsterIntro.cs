/*
 * Plays a scripted scare when an object named Player enters this trigger. Until then the monster
 * bobs in place; Update then starts the beginSequence coroutine once. The coroutine takes control
 * from the player through properties set by name on its Player component, points the camera at the
 * monster, lights it and turns on smoke. When chargeMove is set, it also shakes the camera,
 * loosens nearby bricks, fires a shout object and knocks the player back while the monster
 * charges. Setting scram then sends the monster to its Destination, and afterwards the camera and
 * the player's controls are handed back.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class SmokeMonsterIntro : MonoBehaviour{
	public float Speed = 0;
	public GameObject shout = null;
	public float shoutSpeed = 0;
	public int ObjectDistance = 10;
	public float physicsTimer = 8;
	public AudioSource monsterSound = null;
	public AudioSource runawaySound = null;
	public AudioSource debrisSound = null;
	public AudioSource timeUpSound = null;
	public AudioClip smokeAppear = null;
	public GameObject Debris = null;
	public bool chargeMove = true;
	private GameObject face;
	private Transform DestinationSpot;
	private Transform chargeSpot;
	private bool destroyStuff = false;
	private bool sequenceStarted = false;
	private bool scram = false;
	private bool charge = false;
	private GameObject player;
	private Camera MainCamera;
	private GameObject[] brickWithPhysics;
	private Vector3 monsterOriginalPos;
	private float bobSpeed = 1;
	private float amplitude = 0.5f;
	private object playerScript;
	private CameraShake camScript;
	public virtual  void  Start (){
		face = transform.FindChild("Face").gameObject;
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		camScript = (CameraShake)MainCamera.GetComponent("CameraShake");
		brickWithPhysics = GameObject.FindGameObjectsWithTag("ObjectPhysics");
		DestinationSpot = transform.FindChild("Destination");
		chargeSpot = transform.FindChild("Charge Spot");
		monsterOriginalPos = transform.position;
		// Detaching both marker children fixes them in world space, so the monster moving toward
		// them does not drag its own targets along.
		DestinationSpot.parent = null;
		chargeSpot.parent = null;
		particleSystem.emissionRate = 0;
		// A y angle of -330 is the same as 30; the scram step later sets 330, which is -30, so the
		// face swings 60 degrees.
		face.transform.localEulerAngles = new Vector3(0, (- 330), 0);
	}
	public virtual  void  Update (){
		// beginSequence sets sequenceStarted before its first yield, and Unity runs a coroutine up
		// to its first yield inside the start call, so the next frame does not start it again.
		if (destroyStuff == true && ! sequenceStarted)StartCoroutine_Auto(beginSequence());
		if (! scram && ! charge){
			// Bobs up and down around the starting height; with amplitude 0.5 the y value stays
			// within 0.5 of monsterOriginalPos.y, one cycle every 2π seconds at bobSpeed 1.
			var  bobY = amplitude * Mathf.Sin (bobSpeed * Time.time) + monsterOriginalPos.y;
			var  position = transform.position;
			position.y = bobY;
			transform.position = position;
		}
		else transform.position = Vector3.MoveTowards (transform.position, DestinationSpot.position, Speed * Time.deltaTime);
		// While charging, this runs in the same frame after the move toward DestinationSpot, at
		// twice Speed toward chargeSpot.
		if (chargeMove == true && charge == true && ! scram)transform.position = Vector3.MoveTowards (transform.position, chargeSpot.position, Speed * 2 * Time.deltaTime);
	}
	public virtual  void  OnTriggerEnter (Collider hit){
		if (hit.gameObject.name == "Player")destroyStuff = true;
	}
	public virtual  IEnumerator beginSequence (){
		sequenceStarted = true;
		// These members are looked up by name at runtime on the Player component, so renaming them
		// there breaks this sequence without a compile error.
		RuntimeServices.SetProperty(playerScript, "GameOver", true);
		RuntimeServices.SetProperty(playerScript, "CanDamage", false);
		RuntimeServices.SetProperty(playerScript, "CanJump", false);
		RuntimeServices.SetProperty(MainCamera.GetComponent("CameraAttributes"), "target", transform);
		yield return new WaitForSeconds(0.5f);
		// Steps the light range through 0 to 9, one step every 0.05 seconds, so the light grows
		// over about half a second.
		for (int lightStep = 0; lightStep < 10; lightStep++){
			yield return new WaitForSeconds(0.05f);
			light.range = (float)lightStep;
		}
		particleSystem.emissionRate = 25;
		audio.PlayOneShot(smokeAppear);
		yield return new WaitForSeconds(0.5f);
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(playerScript, "CandleHit"), "Play", new object[0], typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(playerScript, "DamageParticleSystem"), "Play", new object[0], typeof(MonoBehaviour));
		player.transform.FindChild("Candle Character").animation.Play("Candle Scare R");
		RuntimeServices.SetProperty(playerScript, "candleScared", true);
		if (chargeMove){
			yield return new WaitForSeconds(1f);
			monsterSound.Play();
			camScript.Shake();
			foreach (GameObject brick in brickWithPhysics){
				float distance = (transform.position - brick.transform.position).magnitude;
				// Only bricks strictly closer than ObjectDistance are loosened; with
				// ObjectDistance 10, a brick 9.9 units away is freed and one at exactly 10 is not.
				if (! (distance >= ObjectDistance)){
					brick.rigidbody.useGravity = false;
					brick.rigidbody.isKinematic = false;
					UnityEngine.Object.Instantiate(Debris, brick.transform.position, brick.transform.rotation);
				}
			}
			yield return new WaitForSeconds(1f);
			// The shout appears 2 units above the monster and is pushed along x at shoutSpeed,
			// then is destroyed half a second later.
			GameObject shoutInstance = (GameObject)UnityEngine.Object.Instantiate(shout, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), transform.rotation);
			Vector3 shoutVelocity = shoutInstance.rigidbody.velocity;
			shoutVelocity.x = shoutSpeed;
			shoutInstance.rigidbody.velocity = shoutVelocity;
			charge = true;
			debrisSound.Play();
			// trapVelocity is a value type, so the fetched copy has to be written back to the
			// player after each component change; the result is x -12, then y 10.
			object trapVelocity = UnityRuntimeServices.GetProperty(playerScript, "trapVelocity");
			RuntimeServices.SetProperty(trapVelocity, "x", -12);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(playerScript, "trapVelocity", trapVelocity)});
			trapVelocity = UnityRuntimeServices.GetProperty(playerScript, "trapVelocity");
			RuntimeServices.SetProperty(trapVelocity, "y", 10);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(playerScript, "trapVelocity", trapVelocity)});
			yield return new WaitForSeconds(0.5f);
			UnityEngine.Object.Destroy(shoutInstance);
		}
		// With chargeMove set, scram comes about 4.5 seconds after the sequence starts, and
		// control returns 2 seconds after that.
		yield return new WaitForSeconds(0.5f);
		face.transform.localEulerAngles = new Vector3(0, 330, 0);
		scram = true;
		runawaySound.Play();
		yield return new WaitForSeconds(2f);
		RuntimeServices.SetProperty(MainCamera.GetComponent("CameraAttributes"), "target", player.transform);
		RuntimeServices.SetProperty(playerScript, "GameOver", false);
		RuntimeServices.SetProperty(playerScript, "CanDamage", true);
		RuntimeServices.SetProperty(playerScript, "CanJump", true);
		// Gravity is switched on for every tagged brick, and after physicsTimer seconds they are
		// made kinematic again so they settle where they fell.
		if (chargeMove){
			yield return new WaitForSeconds(0.5f);
			foreach (GameObject brick in brickWithPhysics){
				brick.rigidbody.useGravity = true;
			}
			yield return new WaitForSeconds(physicsTimer);
			foreach (GameObject brick in brickWithPhysics){
				if (brick.gameObject != null){
					brick.rigidbody.useGravity = false;
					brick.rigidbody.isKinematic = true;
				}
			}
		}
		yield return new WaitForSeconds(3f);
		// The candle's scared state ends 3 seconds after the bricks are frozen, or 3 seconds after
		// control returns when chargeMove is off.
		RuntimeServices.SetProperty(playerScript, "candleScared", false);
	}
	public virtual  void  Main (){
	}
}
