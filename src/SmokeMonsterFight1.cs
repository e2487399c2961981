/*
 * Runs a one-time monster scare sequence once the object named "Player" enters this trigger. Until
 * then, Update bobs the monster up and down around its starting height. The sequence then runs as
 * a coroutine. It locks the player, points the camera at the monster, and lights it up. When
 * chargeMove is set, it shakes the camera, frees nearby physics bricks and charges. Update and the
 * coroutine share the charge and scram flags, which switch Update from bobbing to moving toward
 * the detached spots.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class SmokeMonsterFight1 : MonoBehaviour
{
	public float Speed;

	public GameObject shout;

	public float shoutSpeed;

	public int ObjectDistance;

	public float physicsTimer;

	public AudioSource monsterSound;

	public AudioSource runawaySound;

	public AudioSource debrisSound;

	public AudioSource timeUpSound;

	public AudioClip smokeAppear;

	public bool chargeMove;

	private Transform DestinationSpot;

	private Transform chargeSpot;

	private bool destroyStuff;

	private bool sequenceStarted;

	private bool scram;

	private bool charge;

	private GameObject player;

	private Camera MainCamera;

	private GameObject[] brickWithPhysics;

	private Vector3 monsterOriginalPos;

	private float bobSpeed;

	private float amplitude;

	private object playerScript;

	private CameraShake camScript;

	public SmokeMonsterFight1()
	{
		this.ObjectDistance = 10;
		this.physicsTimer = 8;
		this.chargeMove = true;
		this.bobSpeed = 1;
		this.amplitude = 0.5f;
	}

	public virtual void Start()
	{
		this.player = GameObject.Find("Player");
		this.playerScript = this.player.GetComponent("Player");
		this.MainCamera = GameObject.FindWithTag("MainCamera").camera;
		this.camScript = (CameraShake)this.MainCamera.GetComponent("CameraShake");
		// Bricks are gathered once here, so only objects tagged ObjectPhysics at startup take part
		// in the sequence.
		this.brickWithPhysics = GameObject.FindGameObjectsWithTag("ObjectPhysics");
		this.DestinationSpot = this.transform.FindChild("Destination");
		this.chargeSpot = this.transform.FindChild("Charge Spot");
		this.monsterOriginalPos = this.transform.position;
		// Unparenting the spots keeps them fixed in the world while the monster moves toward them.
		this.DestinationSpot.parent = null;
		this.chargeSpot.parent = null;
		this.particleSystem.emissionRate = 0;
	}

	public virtual void Update()
	{
		// The coroutine sets sequenceStarted before its first yield, so later frames do not start
		// a second copy.
		if (this.destroyStuff == true && !this.sequenceStarted)
		{
			this.StartCoroutine(this.beginSequence());
		}
		if (!this.scram && !this.charge)
		{
			Vector3 vector = this.transform.position;
			// With amplitude 0.5 and bobSpeed 1, y swings between 0.5 below and 0.5 above the
			// original height, once every 2π (about 6.3) seconds.
			vector.y = this.amplitude * Mathf.Sin(this.bobSpeed * Time.time) + this.monsterOriginalPos.y;
			this.transform.position = vector;
		}
		else
		{
			// While charging and not scrammed, this step and the charge step below both apply in
			// the same frame.
			this.transform.position = Vector3.MoveTowards(this.transform.position, this.DestinationSpot.position, this.Speed * Time.deltaTime);
		}
		if (this.chargeMove == true && this.charge == true && !this.scram)
		{
			// The charge moves at twice Speed, and it stops once scram is set.
			this.transform.position = Vector3.MoveTowards(this.transform.position, this.chargeSpot.position, this.Speed * 2 * Time.deltaTime);
		}
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.name == "Player")
		{
			this.destroyStuff = true;
		}
	}

	public virtual IEnumerator beginSequence()
	{
		this.sequenceStarted = true;
		// playerScript is typed as object, so its properties are set by name at runtime. Both are
		// restored after the scram.
		RuntimeServices.SetProperty(this.playerScript, "GameOver", true);
		RuntimeServices.SetProperty(this.playerScript, "CanDamage", false);
		RuntimeServices.SetProperty(this.MainCamera.GetComponent("CameraAttributes"), "target", this.transform);
		yield return new WaitForSeconds(1);
		// The light range steps from 0 to 5 in 0.05 second intervals, about 0.3 seconds in all.
		for (int i = 0; i < 6; i++)
		{
			yield return new WaitForSeconds(0.05f);
			this.light.range = (float)i;
		}
		this.particleSystem.emissionRate = 25;
		this.audio.PlayOneShot(this.smokeAppear);
		yield return new WaitForSeconds(0.5f);
		this.player.transform.FindChild("Candle Character").animation.Play("Candle Scare R");
		if (this.chargeMove == true)
		{
			yield return new WaitForSeconds(2);
			this.monsterSound.Play();
			this.camScript.Shake();
			foreach (GameObject brick in this.brickWithPhysics)
			{
				float dist = (this.transform.position - brick.transform.position).magnitude;
				// With the default ObjectDistance of 10, a brick 7 units away becomes
				// non-kinematic but has no gravity, so it can be pushed yet floats.
				if (dist < this.ObjectDistance)
				{
					brick.rigidbody.useGravity = false;
					brick.rigidbody.isKinematic = false;
				}
			}
			yield return new WaitForSeconds(1);
			// The shout spawns 2 units above the monster, moves along x at shoutSpeed, and is
			// destroyed one second later.
			GameObject shoutClone = (GameObject)Instantiate(this.shout, new Vector3(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z), this.transform.rotation);
			Vector3 velocity = shoutClone.rigidbody.velocity;
			velocity.x = this.shoutSpeed;
			shoutClone.rigidbody.velocity = velocity;
			this.charge = true;
			this.debrisSound.Play();
			yield return new WaitForSeconds(1);
			Destroy(shoutClone);
		}
		yield return new WaitForSeconds(0.5f);
		this.scram = true;
		this.runawaySound.Play();
		yield return new WaitForSeconds(2);
		RuntimeServices.SetProperty(this.MainCamera.GetComponent("CameraAttributes"), "target", this.player.transform);
		RuntimeServices.SetProperty(this.playerScript, "GameOver", false);
		RuntimeServices.SetProperty(this.playerScript, "CanDamage", true);
		if (this.chargeMove == true)
		{
			this.timeUpSound.Play();
			yield return new WaitForSeconds(3);
			// Three seconds later the freed bricks fall. After physicsTimer seconds (8 by default)
			// they are frozen kinematic again.
			foreach (GameObject brick in this.brickWithPhysics)
			{
				brick.rigidbody.useGravity = true;
			}
			yield return new WaitForSeconds(this.physicsTimer);
			foreach (GameObject brick in this.brickWithPhysics)
			{
				if (brick.gameObject != null)
				{
					brick.rigidbody.useGravity = false;
					brick.rigidbody.isKinematic = true;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
