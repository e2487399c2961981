/*
 * Runs a timed boss fight. Entering the trigger shuts the door, shows "Survive!" and starts the
 * fight 1.5 s later. While fightStart is set, Update counts stageTime down; during a stage it
 * keeps starting ShootWater with a fire rate and particle rate picked by health band. When the
 * stage time runs out, bossRestingStage opens the door for restingTime, then shuts it and refills
 * the timer. bossIsDead doubles as "no stage running" and is true before the first entry, after
 * restartFight and after bossDeath. If the player's bIsDead turns true, restartFight resets
 * everything for the next entry.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI_Water_Boss : MonoBehaviour {

	public float Speed = 2;
	public int bossHealth = 10;
	/// <summary>
	/// Full health from Start; restartFight restores it and the GUI bar uses it as the maximum.
	/// </summary>
	int bossHealthOriginal;
	public float stageTime = 5;
	/// <summary>
	/// Configured stage length; stageTime is the countdown refilled from this.
	/// </summary>
	float stageTimeTemp;
	public float restingTime = 3;
	public int travelDistance = 2;
	public float fireRange = 5;
	public float fireRate = 1;

	public float bulletSpeed = 8;

	public GameObject bullet;
	public GameObject collisionParticle;
	
	public GameObject fightText;
	public AudioSource roarSound;
	public AudioSource fightMusic;
	
	public GUISkin customSkin;
	
	
	float originalWidth = 640;
	float originalHeight = 400;
	Vector3 scale;


	ParticleSystem ps;
	/// <summary>
	/// Starts as the inspector emission rate, but Update overwrites it by health band, so later
	/// roars and the death burst use the current band's rate.
	/// </summary>
	float psStartRate;
	float psStartSpeed;
	
	GameObject stepsClone;
	GameObject TNTClone;
	
	bool bossHit;
	
	Vector3 startingPosition;  

	Vector2 velocity;

	GameObject player;

	bool hasShot;
	bool Switch;
	
	RaycastHit hit;
	
	float timeSinceLastCollision;
	
	bool bossResting;
	bool bossIsDead;
	bool fightStart;
	
	public GameObject door;
	public AudioSource doorClose;
	
	public Texture healthBar;
	
	// Use this for initialization
	public virtual void Start () {

		player = GameObject.Find("Player");
		
		
		startingPosition = this.transform.position;  // save starting position of object
		velocity.x = Speed;
		
		stageTimeTemp = stageTime;
		
		ps = (ParticleSystem)this.gameObject.GetComponent(typeof(ParticleSystem));
		psStartRate = ps.emissionRate;
		psStartSpeed = ps.startSpeed;
		ps.emissionRate = 0;
		
		
		
		bossHealthOriginal = bossHealth; 
		
		// Keeps Update from shooting or resting until OnTriggerEnter clears it.
		bossIsDead = true;
		
		
		
	}
	
	public virtual void restartFight()
	{
		bossHealth = bossHealthOriginal;
		ps.emissionRate = 0;
		fightStart = false;
		// Hidden and held as at Start until the next entry begins a full stage.
		bossIsDead = true;
		stageTime = stageTimeTemp;
		
	}
	
	public virtual void OnGUI () {	

		GUI.skin = customSkin;
	
		// Set the GUI matrix so that GUI looks really nice on your target screen size e.g. an iPhone is 320 x 480 pixels
		scale.x = Screen.width/originalWidth; // calculate hor scale
   		scale.y = Screen.height/originalHeight; // calculate vert scale
    	scale.z = 1;
    	// Draws on a 640×400 virtual screen; at 1280×800 the scale is (2,2,1), so the bar at
    	// (270,25) lands at (540,50).
    	GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		
		// A scrollbar at value 0 whose thumb size is bossHealth over 0..bossHealthOriginal works
		// as a health bar; 5 of 10 fills half.
		if (!bossIsDead)
		GUI.HorizontalScrollbar(new Rect (270, 25, 100,50), 0 ,bossHealth, 0, bossHealthOriginal);
		}

	// Update is called once per frame
	public virtual void Update () {
	
		Debug.Log(bossHealth);
		
		if (fightStart == true)
		{
		stageTime -= Time.deltaTime;
	
		if (stageTime > 0 && !bossIsDead)
		{
			// Bands: 8 and up fires every 1 s, 6–7 every 0.75 s, 4–5 every 0.5 s, 1–3 every 0.25
			// s; ShootWater's hasShot gate keeps it to one shot per fireRate even though it is
			// started every frame.
			if (bossHealth >= 8)
			{
				StartCoroutine(ShootWater());
				fireRate = 1;
				psStartRate = 300;
			}
			else if (bossHealth >= 6)
			{
				StartCoroutine(ShootWater());
				fireRate = 0.75f;
				psStartRate = 200;
			}
			else if (bossHealth >= 4)
			{
				StartCoroutine(ShootWater());
				fireRate = 0.5f;
				psStartRate = 100;
			}
			else if (bossHealth >= 1)
			{
				StartCoroutine(ShootWater());
				fireRate = 0.25f;
				psStartRate = 50;
			}
			else if (bossHealth <= 0 && !bossIsDead)
			{
				StartCoroutine(bossDeath());
			}
		}
		
		if (bossHealth <= 0)
		{
			bossHealth = 0;
		}
		
		// bossResting stops a second rest from starting while stageTime stays at or below zero
		// during the rest.
		if (stageTime <= 0 && !bossResting && !bossIsDead)
		{
			StartCoroutine(bossRestingStage());
		}
		
		// Reads the Player component's bIsDead by name through the runtime; this is checked only
		// while the fight runs.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(player.GetComponent("Player"), "bIsDead"), true))
		{
			restartFight();
		}
		
		}
		
		
		
	}

	public virtual IEnumerator OnTriggerEnter(Collider hit)
	{
		// !fightStart stops the intro from replaying during a fight.
		if (hit.gameObject.name == "Player" && !fightStart)
		{
			Debug.Log("Start Fight!!");
			TextMesh tm = (TextMesh)fightText.gameObject.GetComponent(typeof(TextMesh));
			tm.text = "Survive!";
			
			
			fightText.gameObject.active = true;
			door.animation.Play("slam_shut_outwards");
			doorClose.pitch = 1;
			doorClose.Play();

			// Particles burst at speed 12 and the band's rate for one second, then fall back to
			// the saved start speed.
			ps.emissionRate = 20;
			ps.startSpeed = 12;
			ps.emissionRate = psStartRate;
			roarSound.Play();
			
			yield return new WaitForSeconds (1);
			ps.startSpeed = psStartSpeed;
			yield return new WaitForSeconds (0.5f);

			fightText.gameObject.active = false;
			fightStart = true;
			bossIsDead = false;
		}
		
		
	}
	
	public virtual IEnumerator ShootWater()
	{

		if (!hasShot)
		{
			GameObject shot = Instantiate(bullet, new Vector3(this.transform.position.x, this.transform.position.y + Random.Range(1, 1.5f), this.transform.position.z), this.transform.rotation) as GameObject;
				
				// Aims 13–16 units above the player with up to 1 unit of x jitter, at bulletSpeed
				// ±2, so the shots scatter rather than repeat.
				shot.rigidbody.velocity = (new Vector3(player.transform.position.x + Random.Range(-1f, 1f), player.transform.position.y + Random.Range(13f, 16f),player.transform.position.z) - this.transform.position).normalized*(bulletSpeed + Random.Range(-2f, 2f));

			hasShot = true;
			audio.pitch = Random.Range(.4f, .6f);
			audio.Play();

			
			yield return new WaitForSeconds(fireRate);

			hasShot = false;

		}

	}		
	
	/// <summary>
	/// The door is open and emission is lowered to 20 for restingTime plus 1.5 s, and "Attack!"
	/// shows for the first 1.5 s of that.
	/// </summary>
	public virtual IEnumerator bossRestingStage()
	{
		bossResting = true;
		
		TextMesh tm = (TextMesh)fightText.gameObject.GetComponent(typeof(TextMesh));
			tm.text = "Attack!";
		
			fightText.gameObject.active = true;
		
		
		
		yield return new WaitForSeconds(.5f);
		
		door.animation.Play("open_slowly_outwards");
		door.audio.Play();
		ps.emissionRate = 20;
		
		yield return new WaitForSeconds (1);
		
		
		fightText.gameObject.active = false;

		yield return new WaitForSeconds(restingTime);


		door.animation.Play("slam_shut_outwards");
		doorClose.pitch = 1;
		doorClose.Play();
		
		ps.startSpeed = 12;
		ps.emissionRate = psStartRate;
		roarSound.pitch = Random.Range(0.4f, 0.6f);
		roarSound.Play();

		yield return new WaitForSeconds(1);
		ps.startSpeed = psStartSpeed;
		yield return new WaitForSeconds (0.5f);


		bossResting = false;
		// Refilling the timer as bossResting clears lets Update resume shooting on the next frame.
		stageTime = stageTimeTemp;
	}
	
	/// <summary>
	/// Flickers particle speed between five times normal and zero every 0.1 s, seven cycles over
	/// 1.4 s with a second roar at 0.8 s, then stops emission and shows the death text for 5 s.
	/// </summary>
	public virtual IEnumerator bossDeath()
	{
	
		// Set first so Update starts no second death, stage or rest while this one runs.
		bossIsDead = true;
		bossHealth = 0;
		roarSound.Play();
		ps.emissionRate = psStartRate;
		ps.startSpeed = psStartSpeed*5;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = 0;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = psStartSpeed*5;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = 0;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = psStartSpeed*5;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = 0;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = psStartSpeed*5;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = 0;
		yield return new WaitForSeconds(0.1f);
		roarSound.Play();
		ps.startSpeed = psStartSpeed*5;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = 0;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = psStartSpeed*5;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = 0;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = psStartSpeed*5;
		yield return new WaitForSeconds(0.1f);
		ps.startSpeed = 0;
		yield return new WaitForSeconds(0.1f);
	
		ps.emissionRate = 0;
		
		TextMesh tm = (TextMesh)fightText.gameObject.GetComponent(typeof(TextMesh));
			tm.text = "Boss Is Dead!";
			
			fightText.gameObject.active = true;
			
			yield return new WaitForSeconds (5);
			fightText.gameObject.active = false;
	}
	
	
}
