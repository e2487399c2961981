/*
 * Runs a boss fight. The boss bobs diagonally around its spawn point and wakes when the player
 * enters its trigger. It then alternates timed attack stages, firing arcing shots from each hand
 * in turn, with resting stages that spawn a water spout. Update drives it all from shared flags:
 * fightStart and bossIsDead gate the attack loop, stageTime counts down each stage and is refilled
 * by bossRestingStage, and hasShot stops ShootWater runs from overlapping. A player death resets
 * the fight through restartFight, and health at zero runs bossDeath.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI_Water_Boss1 : MonoBehaviour {

	public int bossHealth = 10;
	/// <summary>
	/// Length of one attack stage in seconds. Update counts it down, and the copy saved in Start
	/// refills it.
	/// </summary>
	public float stageTime = 5;
	public float restingTime = 3;
	/// <summary>
	/// Delay before each shot attempt. Because hasShot lets only one ShootWater run at a time, this
	/// spaces the attempts.
	/// </summary>
	public float fireRate = 0.25f;
	public float bulletSpeed = 8;

	public GameObject bullet;
	public GameObject waterSpout;

	public GameObject rightHand;
	public GameObject leftHand;
	public GameObject mouth;
	public GameObject heart;
	public GameObject bossDeathExplosion;

	public AudioSource bossShoot;
	public AudioSource roarSound;
	public AudioSource fightMusic;

	/// <summary>
	/// Both axes use bobSpeed and amplitude, so they set the speed and size of a diagonal sway.
	/// </summary>
	public float bobSpeed = 1;
	public float amplitude = 1;

	//gui
	public GUISkin customSkin;
	public GameObject guitext;
	public Color Whitecolor;
	public GameObject bossHealthFrame;
	bool frameDrawn;
	GameObject bossHealthFrameClone;
	
	//barrier
	public GameObject barrierLeft;
	public GameObject barrierRightTop;
	public GameObject barrierRight;

	//private stuff
	float stageTimeTemp;
	/// <summary>
	/// Starting health, used as the health bar maximum and restored by restartFight.
	/// </summary>
	private int bossHealthOriginal;
	bool bossHit;
	
	Vector3 startingPosition;
	Vector2 velocity;
	GameObject player;
	bool hasShot;
	RaycastHit hit;
	float timeSinceLastCollision;
	
	public bool bossResting;
	bool bossIsDead;
	bool fightStart;
	
	const float originalWidth = 640.0f; // define here the original resolution
	const float originalHeight = 400.0f; // you used to create the GUI contents 
	private Vector3 scale;
	
	/// <summary>
	/// Chooses which hand fires next. It flips only when a shot is actually fired.
	/// </summary>
	bool rightHandAttack;
	
	/// <summary>
	/// Centre of the bob, captured once in Start.
	/// </summary>
	float y0;
	float x0;
	
	Animation animationController;
	
	Vector3 startMarker;
	bool waterSpoutIsSpawned;
	GameObject spoutClone1;
	
	GameObject titleDisplay;
	
	Player playerScript;
	
	Camera MainCamera;
	
	public virtual void Start () {
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		player = GameObject.Find("Player");
		playerScript = (Player)player.GetComponent("Player");
		startMarker = transform.position;
		animationController = (Animation) GetComponentInChildren(typeof(Animation));		
		this.y0 = transform.position.y;
		this.x0 = transform.position.x;	
		startingPosition = transform.position;
		
		stageTimeTemp = stageTime;
		
		bossHealthOriginal = bossHealth;
		
		// Starts out held dead, so Update runs no attack and OnGUI hides the bar until
		// OnTriggerEnter's intro clears the flag.
		bossIsDead = true;
		
		animation["Water Boss Power Down"].speed = 0.5f;//start power down intro;
		animation.Play("Water Boss Power Down");
		
		// The frame and title are created once here. From then on OnGUI only switches them on and
		// off.
		bossHealthFrameClone = (GameObject) Instantiate(bossHealthFrame,   new Vector3(0.5F,0.076f,0), Quaternion.identity);	
		bossHealthFrameClone.transform.localScale = new Vector3 (0.2f,0.06f,1f);
		
		titleDisplay = (GameObject) Instantiate(guitext);
		// GUIText positions are in viewport units, so (0.5, 0.12) is centred horizontally near the
		// bottom of the screen.
		titleDisplay.transform.position = new Vector3(0.5F,0.12f,1);
		titleDisplay.guiText.color = Whitecolor;
		titleDisplay.guiText.text = "Water Boss";
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = customSkin;	
		// compute for real scale respecting Aspect Ration
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // this one we use for vertical
		scale.z = 1;
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		if(bossIsDead == false && fightStart == true)
		{
		// A scrollbar with thumb size 0 serves as a health readout: its value bossHealth runs from
		// 0 up to bossHealthOriginal.
		GUI.HorizontalScrollbar(new Rect (271,362.5f,98, 50),0,bossHealth,0,bossHealthOriginal);
		 bossHealthFrameClone.SetActive(true);
		titleDisplay.SetActive(true);
		}else{
		 bossHealthFrameClone.SetActive(false);
		titleDisplay.SetActive(false);
		}
	}
	
	public virtual IEnumerator restartFight()
	{
		// Held dead as at Start until the next entry's intro clears it.
		bossIsDead = true;
		bossResting = false;
		bossHealth = bossHealthOriginal;
		fightStart = false;
		// Lowers the barriers that OnTriggerEnter raised, so the fight can begin again on the next
		// entry.
		barrierRightTop.SetActive(false);
		barrierRight.SetActive(false);
		barrierLeft.SetActive(false);
		
		stageTime = stageTimeTemp;
		bossHealth = bossHealthOriginal;


		animation.CrossFade("Water Boss Power Down", 0.3F);
		animation["Water Boss Power Down"].speed = 0.5f;
		animation.Play("Water Boss Power Down");
		((CameraShake)MainCamera.GetComponent("CameraShake")).Shake();
		
		// Turning off looping lets the spout's particles die out during the 1.5 s wait before the
		// spout is destroyed.
		if(spoutClone1!=null)
		spoutClone1.particleSystem.loop = false;
		
		yield return new WaitForSeconds(1.5f);
		Destroy(spoutClone1);
		
		// Cleared so the next resting stage can spawn a fresh spout.
		waterSpoutIsSpawned = false;

	}
	
	public virtual void Update () {
	//set y position of object
		var VertPos = this.y0 + amplitude * Mathf.Sin(this.bobSpeed * Time.time);        
        transform.position = new Vector3(transform.position.x, VertPos, transform.position.z);
      
        // The horizontal offset uses the same sine as the vertical one, so the boss moves along a
        // diagonal. With amplitude 1 and bobSpeed 1 at Time.time = π/2, it sits at (x0+1, y0+1).
        var HorzPos = this.x0 + amplitude * Mathf.Sin(this.bobSpeed * Time.time);   
        transform.position = new Vector3(HorzPos, transform.position.y, transform.position.z);
      
		// restartFight clears fightStart before its first yield, so it starts only once per player
		// death.
		if(playerScript.bIsDead == true && fightStart == true)
		StartCoroutine(restartFight());
		
		// bossDeath sets bossIsDead before yielding, so this starts it only once.
		if(bossHealth <= 0&& bossIsDead == false)
		StartCoroutine(bossDeath());
		
		
		//boss phase behavior
		if(fightStart == true && bossIsDead == false && bossResting == false && stageTime > 0)
		{
			// The countdown pauses while resting. Once it reaches zero, the stageTime > 0 gate
			// keeps the loop idle until bossRestingStage refills the timer.
			stageTime -= Time.deltaTime;
		
			if(stageTime <= 0)
			{
				StartCoroutine(bossRestingStage());			
			}else
			{
				// A new ShootWater is started every frame, but it returns at once while an earlier
				// run still holds hasShot.
				if(bossHealth > 0)
				StartCoroutine(ShootWater());
			}
		}
	}

	/// <summary>
	/// Starts the fight on the player's first entry: raises the barriers, plays the rise animation
	/// and shakes the camera. After 1.75 s it clears bossIsDead, which lets Update attack and OnGUI
	/// show the bar.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider hit) {	
		if(hit.gameObject.name == "Player" && fightStart != true)
		{
			fightStart = true;
			barrierRightTop.SetActive(true);
			barrierRight.SetActive(true);
			barrierLeft.SetActive(true);

			// The clip named Death is played once at half speed as the wake-up motion.
			animation["Water Boss Death"].wrapMode = WrapMode.Once;
			animation.CrossFade("Water Boss Death", 0.3F);
			animation["Water Boss Death"].speed = 0.5f;
			roarSound.Play();
			mouth.particleSystem.Play();
			
			((CameraShake)MainCamera.GetComponent("CameraShake")).Shake();
			
			yield return new WaitForSeconds(1.75f);
			
			bossIsDead = false;
		}
	}
	
	/// <summary>
	/// Spawns a single spout 12 units left of, 2 below and 1 behind the boss. After that, calls
	/// only set the flag again until restartFight clears it.
	/// </summary>
	public virtual void waterSpoutSpawn()
	{	if(!waterSpoutIsSpawned)
		spoutClone1 = (GameObject)Instantiate(waterSpout, new Vector3(transform.position.x-12,transform.position.y-2,transform.position.z+1), transform.rotation);
	
		
		waterSpoutIsSpawned = true;
	}

	/// <summary>
	/// After fireRate, fires from the chosen hand only if that hand's attack clip has passed 46% of
	/// its length. Otherwise the attempt ends with no shot, and the next frame's call tries again.
	/// hasShot is cleared either way.
	/// </summary>
	public virtual IEnumerator ShootWater () {
		if(!hasShot)
		{
			hasShot = true;	
			yield return new WaitForSeconds(fireRate);
			
			if(rightHandAttack == true)
			{
					animation.CrossFade("Water Boss Attack Right", 0.3F);
					animation["Water Boss Attack Right"].speed = 0.9f;	
					
					if(animation["Water Boss Attack Right"].normalizedTime >= 0.46f)
					{
					
					GameObject shotRight = (GameObject)Instantiate(bullet, rightHand.transform.position, transform.rotation);
					// The aim point is 1 to 6 units left and 7 to 10 units above the boss, so
					// shots arc upward; integer Random.Range excludes the upper bound, giving
					// speed bulletSpeed-1 or bulletSpeed.
					shotRight.rigidbody.velocity = (new Vector3(transform.position.x + Random.Range(-6,0),transform.position.y+ Random.Range(7,11),transform.position.z-1) - transform.position).normalized * (bulletSpeed + Random.Range(-1,1));
					rightHandAttack = false;
					bossShoot.Play();
					rightHand.particleSystem.enableEmission = false;
					}
			
					hasShot = false;
			
			}else{
					
					animation.CrossFade("Water Boss Attack Left", 0.3F);
					animation["Water Boss Attack Left"].speed = 0.9f;	
				
					if(animation["Water Boss Attack Left"].normalizedTime >= 0.46f)
					{
						GameObject shotLeft = (GameObject)Instantiate(bullet, leftHand.transform.position, transform.rotation);
						// Aims like the right hand, but the target point is one unit toward +z
						// instead of -z.
						shotLeft.rigidbody.velocity = (new Vector3(transform.position.x + Random.Range(-6,0),transform.position.y + Random.Range(7,11),transform.position.z+1) - transform.position).normalized * (bulletSpeed + Random.Range(-1,1));
						rightHandAttack = true;
						bossShoot.Play();
						leftHand.particleSystem.enableEmission = false;
					}
		
					hasShot = false;
			}
			
			leftHand.particleSystem.enableEmission = true;
			rightHand.particleSystem.enableEmission = true;
		}
	}
	
	/// <summary>
	/// Starts the spout, powers the boss down for restingTime, then roars, shakes the camera and
	/// plays the rise clip. bossResting clears at once, but attacks resume only when stageTime is
	/// refilled 2 s later.
	/// </summary>
	public virtual IEnumerator bossRestingStage()
	{
		waterSpoutSpawn();
		
		bossResting = true;
		
		animation.CrossFade("Water Boss Power Down", 0.5F);//plays animation;
		animation["Water Boss Power Down"].speed = 0.5f;	
		yield return new WaitForSeconds(restingTime);
		
		roarSound.pitch = Random.Range(0.4f,0.6f);
		roarSound.Play();
		((CameraShake)MainCamera.GetComponent("CameraShake")).Shake();
		mouth.particleSystem.Play();
		
		
		animation["Water Boss Death"].wrapMode = WrapMode.Once;
		
		animation.CrossFade("Water Boss Death", 0.5F);
		animation["Water Boss Death"].speed = 0.5f;	
		
		bossResting = false;
		
		yield return new WaitForSeconds(2);
		
		stageTime = stageTimeTemp;
	}

		public virtual IEnumerator bossDeath()
	{
		// Set first so Update does not start this again and OnGUI hides the bar.
		bossIsDead = true;
		playerScript.CanDamage = false;

		roarSound.Play();
		mouth.particleSystem.Play();
		
		animation["Water Boss Death"].wrapMode = WrapMode.Once;
		animation.CrossFadeQueued("Water Boss Death", 0.3F);
		animation["Water Boss Death"].speed = 0.5f;		
		
		// Doubling bobSpeed and raising amplitude by 1.5 makes the sway faster and wider during
		// the death sequence.
		bobSpeed *= 2;
		amplitude *= 1.5f;

		if(spoutClone1!=null)
		spoutClone1.particleSystem.loop = false;

		yield return new WaitForSeconds(1.5f);
		
		((CameraShake)MainCamera.GetComponent("CameraShake")).Shake();
		
		// The explosion appears 2 units above the boss, 1.5 s into the sequence.
		Instantiate(bossDeathExplosion,   new Vector3(transform.position.x,transform.position.y+2,transform.position.z), transform.rotation);
		
		Destroy(spoutClone1);
		
		yield return new WaitForSeconds(0.2f);
		
		gameObject.SetActive(false);
		
		
		playerScript.CanDamage = true;
		
	}

}
