using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Player controller for the candle: health drains every frame, and death, burn, jump, fire and
/// push all feed into that one health value.
/// </summary>
public class Player : MonoBehaviour {
    public Vector3 Velocity { get { return velocity; } }

    public GameObject bullet;
    public GameObject bulletExplode;
    public GameObject bulletFreeze;

    private GameObject currentBullet;

    public int lastInput;
    private float nextFire;

    //Push
    public GameObject pushIt;
    private float nextPush;

    public GameObject graveStone;
    public bool gravePlaced; 

    //Components
    CharacterController character;

    //Animation
    bool animationPlayed;

    //ice and speed ability
    public float speedBoast;
    private float maxSpeedOriginal;
    public float dampeningOnIce;

    //Jump
    bool candleJumped = false;

    //Health
    public float healthCur;
    public float burnModifier;
    public float burnHealthLose;
    public float shotHealthLose;

    //Burn Ability
    public float burnTime;
    float burnTimeCurrent;
    float burnCooldownCurrent;
    float burnRangeMinOriginal;

    //Spawn
    public GameObject spawn;

    private LightEffects lightEffects;

    private Animation animationController;

    //Movement Variables
    public Vector3 velocity;
    public Vector3 trapVelocity;
    private int JumpedTimes;
    private bool bJumpReleased = true;
    private bool bIsFalling = true;
    private float startJumpPos;
    private bool slowDownPlayer;
    private bool playerIsOnPlatform;

    //Player Stats
    private bool bIsBurning;
    private bool scaredFaceTurnRunning = false;
    private Vector3 innerMeshInitialScale;
    public float curScale;
    private float rotateLiquidAmount;

    //The player mesh for scaling
    public GameObject innerMesh;

    //Particles
    public ParticleSystem flameParticleSystem;
    public ParticleSystem DamageParticleSystem;
    public ParticleSystem MeltParticleSystem;
    public ParticleSystem SpawnParticleSystem;
    public ParticleSystem nearDeathFlame;
    public ParticleSystem BurnParticleSystem;

    //Movement checks
    public float prevFrameYmovement;

    //Sounds
    public AudioSource CandleHit;
    public AudioSource CandleBurn;
    public AudioSource CandleJump;
    public AudioSource CandleDead;
    public AudioSource CandleShoot;
    public AudioSource spawnSound;
    public AudioSource healthSound;
    public AudioSource CandlePush;

    //Lives
    public int PlayerLives = 1;

    //Player State
    public float deathPauseTimeCur;
    private float deathPauseTime = 1.5f;
    public bool bIsDead;
    private float forwardFallSpeed;
    public bool CanJump = true;
    public bool CanDamage = true;

    public bool candleFire;
    public bool GameOver;
    public bool Hidden;
    public bool CanMove;
    public bool FOV_Max;

    public bool keyboardInput = true;

    public float particleSpeedMod = 1.5f;

    //Camera
    public float camFOVMin = 58f;
    public float camFOVMax = 64f;

    private GameObject MainCamera;
    private GameObject LanternCam;
    private Color healthDisColor;

    private bool playerOnIce;
    public float camZoomIn;
    public float camZoomOut;

    private FadeInOut camFadeScript;
    private float camFadeSpeedOriginal;

    private flamelight flameScript;

    //Public Variables
    public int shootFuel = 25;
    public float bulletSpeed = 0.1f;
    public float fireRate = 0.4f;
    public float pushSpeed = 2400;
    public float pushRate = 0.4f;
    public float maxSpeed = 20f;
    public float acceleration = 10f;
    public float dampeningOnGround = 0.1f;
    public float dampeningInAir = .75f;
    public float jumpSpeed = 20f;

    //Health
    public float healthMax = 30f;

    public float burnCooldown = 0.5f;
    public float burnFlameSize = 1.2f;

    public bool candleScared;
    public bool candleHurting;

    public GameObject candleFace;
    private Vector3 candleFaceOriginalScale;
    public Texture scaredFaceTexture;
    Texture originalFaceTexture;
    public Texture madFaceTexture;
    public Texture hurtFaceTexture;

    public float timeLeftBeforeAutoScare = 5.0f;

    private GUITexture fireballIcon;

    // Use this for initialization
    void Start() {

        currentBullet = bullet;

        originalFaceTexture = candleFace.renderer.material.mainTexture;

        maxSpeedOriginal = maxSpeed;

        //Get the character controller for the player.
        character = GetComponent<CharacterController>();

        lightEffects = GetComponentInChildren<LightEffects>();

        animationController = GetComponentInChildren<Animation>();

        //Setup for the first spawn
        spawn = GameObject.Find("Player Spawn");

        innerMeshInitialScale = innerMesh.transform.localScale;

        candleFaceOriginalScale = candleFace.transform.localScale;

        MainCamera = GameObject.FindWithTag("MainCamera");
        LanternCam = GameObject.FindWithTag("LanternCam");

        //Sets the camera fade speed
        camFadeScript = MainCamera.GetComponent<FadeInOut>();
        camFadeSpeedOriginal = camFadeScript.fadeSpeed;

        flameScript = GetComponentInChildren<flamelight>();

        keyboardInput = true;

        fireballIcon = GameObject.Find("Fireball Icon").guiTexture;

        animationController["Candle Celebration L"].layer = 1;
        animationController["Candle Celebration R"].layer = 1;

        Reset();
    }

    public void Damage(float percent, bool bIgnoreBurn) {
        if (CanDamage) {
            //Reduce the player's health based on the percentage passed in, "percent".
            healthCur -= percent * healthMax / 100;

            // Only lastInput 0 or 1 picks a damage animation; any other value plays none but still
            // applies damage.
            if (lastInput == 0) {
                //Play the Damaged animation, and crossfade sets the animation speed and length.
                animationController["Candle Damage L"].wrapMode = WrapMode.Once;
                animationController.CrossFade("Candle Damage L", 0.1f);
                animationController["Candle Damage L"].speed = 1;
            }

            if (lastInput == 1) {
                animationController["Candle Damage R"].wrapMode = WrapMode.Once;
                animationController.CrossFade("Candle Damage R", 0.1f);
                animationController["Candle Damage R"].speed = 1;
            }

            // Play "take damage" particle system
            DamageParticleSystem.Play();
            CandleHit.Play();

            flameParticleSystem.Stop();

            // Restarts the flame particles a quarter second after they are stopped, giving a brief
            // flicker-out.
            StartCoroutine(RestartFlameAfter(.25f));

            //Start flicker for flame
            flameScript.isDamaged = true;

            // Kill the player if their health is 0 or less
            if (healthCur <= 0f) {
                this.bIsDead = true;
                healthCur = 0;
            }
        }
    }

    /// <summary>
    /// Same as Damage but subtracts a flat amount rather than a percentage of healthMax.
    /// </summary>
    public void DamageAmount(float amount, bool bIgnoreBurn) {
        if (CanDamage) {
            //Reduce the player's health by the amount passed in, "amount".
            healthCur -= amount;

            if (lastInput == 0) {
                //Play the Damaged animation, and crossfade sets the animation speed and length.
                animationController["Candle Damage L"].wrapMode = WrapMode.Once;
                animationController.CrossFade("Candle Damage L", 0.1f);
                animationController["Candle Damage L"].speed = 1;
            }

            if (lastInput == 1) {
                animationController["Candle Damage R"].wrapMode = WrapMode.Once;
                animationController.CrossFade("Candle Damage R", 0.1f);
                animationController["Candle Damage R"].speed = 1;
            }

            // Play "take damage" particle system
            DamageParticleSystem.Play();
            CandleHit.Play();

            flameParticleSystem.Stop();

            StartCoroutine(RestartFlameAfter(.25f));

            //Start flicker for flame
            flameScript.isDamaged = true;

            // Kill the player if their health is 0 or less
            if (healthCur <= 0f) {
                this.bIsDead = true;
                healthCur = 0;
            }
        }
    }

    IEnumerator normalFace(float seconds) {
        yield return new WaitForSeconds(seconds);
        candleFace.renderer.material.mainTexture = originalFaceTexture;
    }

    IEnumerator jumpTimer(float seconds) {
        yield return new WaitForSeconds(seconds);
        candleJumped = false;
    }

    /// <summary>
    /// The flag stops overlapping turns when this is started every frame while scared; later calls
    /// exit at once until the running one finishes.
    /// </summary>
    IEnumerator scaredFaceTurn(float seconds) {
        if (!scaredFaceTurnRunning){
            scaredFaceTurnRunning = true;

            yield return new WaitForSeconds(UnityEngine.Random.Range(seconds, seconds + 1.0f));
            candleFace.transform.localEulerAngles = new Vector3(0, -290, 0);

            yield return new WaitForSeconds(UnityEngine.Random.Range(seconds, seconds + 1.0f));
            candleFace.transform.localEulerAngles = new Vector3(0, 290, 0);

            scaredFaceTurnRunning = false;
        }
    }

    IEnumerator RestartFlameAfter(float seconds) {
        yield return new WaitForSeconds(seconds);
        flameParticleSystem.Play();
    }

    IEnumerator AnimSpeedPos(float seconds) {
        yield return new WaitForSeconds(seconds);
        animationController["Candle Walk R2"].speed = 1.2f;
    }

    IEnumerator AnimSpeedNeg(float seconds) {
        yield return new WaitForSeconds(seconds);
        animationController["Candle Walk L2"].speed = 1.2f;
    }

    public void FallForward(float speed) {
        this.forwardFallSpeed = speed;
    }

    /// <summary>
    /// Grants half a second of invulnerability after a respawn, then refills health and restores
    /// the camera fade and smoothing.
    /// </summary>
    IEnumerator deathTimerCannotDamage(float seconds) {
        this.CanDamage = false;
        yield return new WaitForSeconds(seconds);
        healthCur = healthMax;
        CanDamage = true;
        camFadeScript.fadeSpeed = camFadeSpeedOriginal;
        MainCamera.GetComponent<CameraAttributes>().smoothTime = 0.2f;
    }

    // Update is called once per frame
    void Update() {
        if (candleHurting) {
            candleFace.renderer.material.mainTexture = hurtFaceTexture;
        }

        // Forces an upright, unrotated candle every frame so collisions never tip it over.
        transform.rotation = Quaternion.Euler(0, 0, 0);

        // Trap pushes decay each frame; x fades faster than y, so a blast launch keeps its height
        // longer than its sideways drift.
        trapVelocity.x *= 0.95f;
        trapVelocity.y *= 0.97f;

        // Pins the player to the z = 0 plane; only the death fall below moves along z.
        Vector3 posTemp = this.transform.position;
        posTemp.z = 0;
        this.transform.position = posTemp;

        //Sets the player's health to total health if the players current health is greater than the maximum health
        if (healthCur > healthMax) {
            healthCur = healthMax;
        }

        // Check if the player has died due to health, or falling out of the world
        if (this.bIsDead || (this.transform.position.y < -75f)) {
            this.CanDamage = false;

            // Counts down from deathPauseTime (1.5 s); the respawn happens once it reaches 0.
            this.deathPauseTimeCur -= Time.deltaTime;

            if (forwardFallSpeed > 0) {
                velocity.y = -0.8f * Time.deltaTime;
                velocity.x = 0;
                velocity.z = -forwardFallSpeed;
                // Velocity is scaled by deltaTime twice for y (once above, once here), so the sink
                // is far slower than the forward fall.
                velocity *= Time.deltaTime;

                //Logs the last frame's Y position
                prevFrameYmovement = transform.position.y;
                //Moves the player by the specified velocity
                character.Move(velocity);
            }

            camFadeScript.fadeOut();

            // Play particle system for damage
            DamageParticleSystem.Play();
            // Stop Flame
            flameParticleSystem.Stop();
            // Play damage image fade
            lightEffects.Damage();

            // gravePlaced keeps this block, which runs every dead frame, from spawning more than
            // one grave per death.
            if (!gravePlaced) {
                Instantiate(graveStone, new Vector3(transform.position.x, transform.position.y + .5f, transform.position.z + .25f), transform.rotation);
                gravePlaced = true;
            }

            // The death animation starts only in the first 0.75 s of the pause, so it is not
            // restarted near the end.
            if (!animationController.IsPlaying("Candle Death L") && deathPauseTimeCur >= .75f) {
                if (!CandleDead.isPlaying)
                    CandleDead.Play();
                SpawnParticleSystem.Play();
                animationController["Candle Death L"].wrapMode = WrapMode.Once;
                animationController.CrossFade("Candle Death L", 0.1f);
                animationController["Candle Death L"].speed = 1.25f;
            }

            // Reset restores deathPauseTimeCur and clears bIsDead, so this branch runs once per
            // death.
            if (this.deathPauseTimeCur <= 0) {
                PlayerLives++;
                trapVelocity = Vector3.zero;
                Reset();
            }
            // Skips movement and burn logic entirely while dead.
            return;
        }

        // if player is still alive, continue
        if (!BurnUpdate()) {
            // create grave when lost
            this.bIsDead = true;
        }

        MoveUpdate();
    }

    /// <summary>
    /// Returns false once health runs out so Update can flag death; it also drives burning, the
    /// camera FOV and the melt scale.
    /// </summary>
    bool BurnUpdate()
    {
	// Health drains one point per second normally, burnModifier points per second while burning;
	// GameOver stops the drain.
	if(!this.GameOver)
		healthCur -= (bIsBurning ? Time.deltaTime * burnModifier : Time.deltaTime);

	//This means that the player has lost by having their health reach 0.
	if (healthCur <= 0){
		healthCur = 0;
                return false;
	}

	//Count down the burn cooldown.
	if(burnCooldownCurrent > 0)
		burnCooldownCurrent -= Time.deltaTime;

	// Burn Ability
	if(Input.GetButtonDown("Burn") && !bIsBurning && burnCooldownCurrent < 0) {
		CandleBurn.Play();
		//Resets the burn cooldown, sets the burn time and indicates the player is burning.
		burnCooldownCurrent = 0;
		burnTimeCurrent = burnTime;
		bIsBurning = true;
		lightEffects.StartBurning();

		// Play "burn" particle system
		BurnParticleSystem.Play();

		// Must be undone by the matching divide when the burn ends or in Reset, or the flame speed
		// compounds on each burn.
		flameParticleSystem.startSpeed *= particleSpeedMod;

		// maxSpeedOriginal is captured in Start, so the boost is always undone to the starting
		// speed rather than stacked.
		maxSpeed = maxSpeed + speedBoast;

		//Lose a portion of health when burning
		healthCur = healthCur - burnHealthLose;
	}

	// If the player is burning, reduce the burn time.
	// When the burn time goes past, set the player back to the default state.
	if (bIsBurning) {
		if(burnTimeCurrent > 0 )
		{


            candleFace.renderer.material.mainTexture = madFaceTexture;


            burnTimeCurrent -= Time.deltaTime;
			// Lerping toward fov+10 widens the view a bit every frame; the clamp below caps it at
			// camFOVMax.
			MainCamera.camera.fieldOfView =  Mathf.Lerp(MainCamera.camera.fieldOfView, MainCamera.camera.fieldOfView + 10, Time.deltaTime * camZoomOut);
		}
		else if(burnTimeCurrent < 0)
		{
            candleFace.renderer.material.mainTexture = originalFaceTexture;

            burnTimeCurrent = 0.0f;
			burnCooldownCurrent = burnCooldown;
			bIsBurning = false;
			lightEffects.StopBurning();
			
			flameParticleSystem.startSpeed /= particleSpeedMod;
			maxSpeed = maxSpeedOriginal;
			
		}
	}

	// Unless FOV_Max is set, the view narrows every frame, and it settles at camFOVMin when not
	// burning.
	if(!FOV_Max)
		MainCamera.camera.fieldOfView = Mathf.Lerp(MainCamera.camera.fieldOfView, MainCamera.camera.fieldOfView - 10, Time.deltaTime * camZoomIn);
	
	//Keep the player camera FOV between the minimum and maximum
	MainCamera.camera.fieldOfView = Mathf.Clamp(MainCamera.camera.fieldOfView, camFOVMin, camFOVMax);

	//Shrink the candle as health depletes
	curScale = Mathf.Lerp(1, 0.5f, (healthMax - healthCur) / healthMax);

    innerMesh.transform.localScale = new Vector3(innerMeshInitialScale.x, innerMeshInitialScale.y * curScale, innerMeshInitialScale.z);

	// Return true for Update() to continue
	return true;
    }

    /// <summary>
    /// Builds this frame's horizontal velocity from input, then runs jump, fire, push and wall
    /// checks before the single Move call.
    /// </summary>
    void MoveUpdate()
    {
	//Start this frame's movement at zero.
	Vector3 movement = Vector3.zero;
	float inputAcceleration = 0;
	//Movement Code
	//If the left arrow key or the 'A' key is pressed, accelerate to the left.
	//If the right arrow key or the 'D' key is pressed, accelerate to the right.
	if (Input.GetButton("Move Left") && !this.GameOver &&!this.CanMove) {
		inputAcceleration = -acceleration;
		lastInput = 0;
		keyboardInput = true;
		candleFace.transform.localEulerAngles = new Vector3(0, -290, 0);
		candleScared = false;
		timeLeftBeforeAutoScare = 5;
	}
	else if (Input.GetButton("Move Right") && !this.GameOver &&!this.CanMove) {
		inputAcceleration = acceleration;		
		lastInput = 1;
		keyboardInput = true;
		candleFace.transform.localEulerAngles = new Vector3(0, 290, 0);
		candleScared = false;
		timeLeftBeforeAutoScare = 5;
	}
	// The analog stick overrides the buttons when pushed past 0.8; the keyboardInput flag records
	// which one was used last.
	if(Input.GetAxis("Horizontal") < -0.8f && !this.GameOver && !this.CanMove) {

		if(Input.GetAxis("Horizontal") > -0.8f)
		{
			acceleration = 0;
		}

		inputAcceleration = -acceleration;
		lastInput = 0;
		keyboardInput = false;
		candleFace.transform.localEulerAngles = new Vector3(0, -290, 0);
		candleScared = false;
		timeLeftBeforeAutoScare = 5;
	}
	else if (Input.GetAxis("Horizontal") > 0.8f && !this.GameOver && !this.CanMove) {

		if(Input.GetAxis("Horizontal") < 0.8f)
		{
			acceleration = 0;
		}

		inputAcceleration = acceleration;
		lastInput = 1;
		keyboardInput = false;
		candleFace.transform.localEulerAngles = new Vector3(0, 290, 0);
		candleScared = false;
		timeLeftBeforeAutoScare = 5;
	}
	
	// Ice damping is applied before the ground or air damping, so both multiply together on ice.
	if(playerOnIce)
		velocity.x *= dampeningOnIce;

	//Apply dampening to x velocity to bring player's speed to 0 when player stops moving	
	if(inputAcceleration == 0){
		if(this.character.isGrounded)
			velocity.x *= dampeningOnGround;
		else
			velocity.x *= dampeningInAir;
	} else { //Else, apply the acceleration to the player's velocity, and to the position
	
		velocity.x += inputAcceleration * Time.deltaTime;

		if(velocity.x > maxSpeed)
			velocity.x = maxSpeed;
		else if(velocity.x < -maxSpeed)
			velocity.x = -maxSpeed;
	}	

	//Handle jumping
	Jump();
	//Handle firing the fireball
	Fire();
	//Handle pushing the box
	Push();
	//Checks to see if the player is hitting a wall
	CheckWallCollision();
	// Check animation if player is idle
	if(character.isGrounded && !Input.GetButtonDown("Jump")){
		// This condition is true unless both jump animations play at once, so in practice it
		// rarely blocks.
		if(!animationController.IsPlaying("Candle Jump R") || !animationController.IsPlaying("Candle Jump L"))
		{
			if(velocity.x > 0.5f)
			{
				if (!animationController.IsPlaying("Candle Walk R2")) {
					animationController.CrossFade("Candle Walk R2", .2f);
					animationController["Candle Walk R2"].speed = 1.2f;
				}
				else if (bIsBurning && !animationController.IsPlaying("Candle Jump R")){
					animationController.Play("Candle Sprint R");
				}
			}
			else if(velocity.x < -0.5f)
			{
				if (!animationController.IsPlaying("Candle Walk L2")) {
					animationController.CrossFade("Candle Walk L2", 0.2f);
					animationController["Candle Walk L2"].speed =  1.2f;
				}
				else if(bIsBurning && !animationController.IsPlaying("Candle Jump L")){
					animationController.Play("Candle Sprint L");
				}
			}
			else
			{
				if(!animationController.IsPlaying("Candle Idle L") && !bIsBurning && this.lastInput == 1 && !this.candleScared) {
					animationController.CrossFade("Candle Idle L",0.25f);
					animationController["Candle Idle L"].speed = 1;
				}
				
				if(!animationController.IsPlaying("Candle Idle R") && !bIsBurning && this.lastInput == 0 && !this.candleScared) {
					animationController.CrossFade("Candle Idle R", 0.25f);
					animationController["Candle Idle R"].speed = 1;
				}

				// If scared
				if((this.candleScared && !animationController.IsPlaying("Candle Scare R")) || timeLeftBeforeAutoScare < 0.0f)
				{
					animationController.CrossFade("Candle Shake", 0.5f);
					candleFace.renderer.material.mainTexture = scaredFaceTexture;
					StartCoroutine(scaredFaceTurn(1.0f));					
				}
				else if(candleFace.renderer.material.mainTexture != madFaceTexture && !candleHurting)
				{
					candleFace.renderer.material.mainTexture = originalFaceTexture;
				}

				// decrease timer until candle becomes scared
				if(!this.candleScared && !candleHurting && !this.GameOver)
				{
					if(animationController.IsPlaying("Candle Idle L") || animationController.IsPlaying("Candle Idle R"))
					{
						timeLeftBeforeAutoScare -= Time.deltaTime;
					}
				}
			}
		}
	}

	// Trap velocity adds on top of input velocity, so a blast can push the candle past maxSpeed.
	movement += velocity + trapVelocity;
	//Apply directional acceleration
	movement *= Time.deltaTime;

	//Logs the last frame's Y position
	prevFrameYmovement = transform.position.y;
	//Moves the player by the specified velocity
	character.Move(movement);
	//Calculates the y distance the player has moved this frame
	prevFrameYmovement -= transform.position.y;
	prevFrameYmovement *= -1;

    }

    /// <summary>
    /// Spawns a short-lived pusher object beside the candle and shoves it sideways to knock nearby
    /// objects, then removes it after 0.1 s.
    /// </summary>
    void Push() {
        // Push an object
        if (Input.GetButton("Push") && Time.time - nextPush > pushRate) {

            candleScared = false;
            
            candleFace.renderer.material.mainTexture = madFaceTexture;

            timeLeftBeforeAutoScare = 5.0f;
            nextPush = Time.time;

            CandlePush.Play();

            // Creates a new push object clone
            GameObject newBox = Instantiate(pushIt, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), transform.rotation) as GameObject;

            // Apply force to the push object if it's pointed to the right
            if (Input.GetButton("Move Right") || lastInput == 1) {
                //start animation
                newBox.rigidbody.AddForce(transform.right * pushSpeed);
                animationController.CrossFade("Candle Push R", 0.1f);
                animationController["Candle Push R"].speed = 1.4f;
            }
            else
            // Apply force to the push object if it's pointed to the left
            if (Input.GetButton("Move Left") || lastInput == 0) {
                //start animation

                newBox.rigidbody.AddForce(-transform.right * pushSpeed);
                animationController.CrossFade("Candle Push L", 0.1f);
                animationController["Candle Push L"].speed = 1.4f;
            }

            // Remove push object
            Destroy(newBox, 0.1f);

            StartCoroutine(normalFace(1));
        }
    }

    void Fire() {
        // Caps stored fuel at 99.
        if (shootFuel >= 99) {
            shootFuel = 99;
        }

        // Fire of bullet
        if (shootFuel > 0 && Input.GetButton("Shoot") && candleFire && !this.GameOver && Time.time - nextFire > fireRate) {

            candleScared = false;

            candleFace.renderer.material.mainTexture = madFaceTexture;

            timeLeftBeforeAutoScare = 5.0f;
            nextFire = Time.time;

            shootFuel--;

            fireballIcon.animation.PlayQueued("UI Fireball Idle Animation");

            // Apply force to the bullet it's pointed to the right
            if (Input.GetButton("Move Right") || lastInput == 1) {
                //start animation
                GameObject newBullet = Instantiate(currentBullet, new Vector3(transform.position.x + .55f, transform.position.y + 1f, transform.position.z), transform.rotation) as GameObject;
                animationController.CrossFade("Candle Shoot R", 0.05f);
                animationController["Candle Shoot R"].speed = 1.4f;
                CandleShoot.Play();
                newBullet.rigidbody.AddForce(transform.right * bulletSpeed);
            }
            else
            // Apply force to the bullet it's pointed to the left
            if (Input.GetButton("Move Left") || lastInput == 0) {
                //start animation
                GameObject newBullet = Instantiate(currentBullet, new Vector3(transform.position.x - .55f, transform.position.y + 1f, transform.position.z), transform.rotation) as GameObject;
                animationController.CrossFade("Candle Shoot L", 0.05f);
                animationController["Candle Shoot L"].speed = 1.4f;
                CandleShoot.Play();
                newBullet.rigidbody.AddForce(-transform.right * bulletSpeed);
            }
            

            StartCoroutine(normalFace(1));

            //lose health for shooting
            healthCur = healthCur - shotHealthLose;
        }
    }

    /// <summary>
    /// Applies doubled gravity in the air with a -12 terminal speed, and allows up to two jumps
    /// before landing.
    /// </summary>
    void Jump()
    {
	//Player is falling

	if(!character.isGrounded && !this.GameOver)
	{

		velocity.y += Physics.gravity.y * 2f * Time.deltaTime;
		if(velocity.y <= -12f)
		{
			//Clamp the y direction downward velocity so the player doesn't fall infinitely quickly.
			velocity.y = -12f;
			//Play falling animation.
			if(!animationController.IsPlaying("Candle Fall L") && this.lastInput == 0)
			{
				animationController.CrossFade("Candle Fall L", 0.4f);
				animationController["Candle Fall L"].speed = 1.0f;
			}
			if(!animationController.IsPlaying("Candle Fall R") && this.lastInput == 1)
			{
				animationController.CrossFade("Candle Fall R", 0.4f);
				animationController["Candle Fall R"].speed = 1.0f;
			}	
		}
	}
	else{
		//Clamp the downward velocity when the player is on the ground.
		velocity.y = -2.5f;
	}

	//Jump Code
	//apply extra gravity if the character hits something above
	if ((character.collisionFlags & CollisionFlags.Above) != 0) { 
		velocity.y += Physics.gravity.y * Time.deltaTime;
	}

        if (character.isGrounded) {
            JumpedTimes = 0;
        }

        //Check if jump button is pressed.
        if (CanJump && !candleJumped && Input.GetButtonDown("Jump") && JumpedTimes < 2) {
		
		//Jump
		candleJumped = true;

		velocity.y = jumpSpeed;

		if(lastInput == 0 && JumpedTimes == 0){
			//Play the designated jump animation
			animationController.Play("Candle Jump L", PlayMode.StopAll);
		} else if(lastInput == 0 && JumpedTimes == 1) {

			//Play animation with higher max
			animationController["Candle Jump L2"].speed = 1.75f;
			animationController.Play("Candle Jump L2", PlayMode.StopAll);
		}
		
		if(lastInput == 1 && JumpedTimes == 0){
			//Play the designated jump animation
			animationController.Play("Candle Jump R", PlayMode.StopAll);
		} else if(lastInput == 1 && JumpedTimes == 1) {

			//Play animation with higher max
			animationController["Candle Jump R2"].speed = 1.75f;
			animationController.Play("Candle Jump R2", PlayMode.StopAll);
		}
		//Plays the sound of the player jumping and increments how many times the player has jumped.
		CandleJump.Play();
		JumpedTimes++;
		
	}
	// candleJumped is cleared in the same frame it is set, so only JumpedTimes limits jumps.
	if(candleJumped)
	{
		candleJumped = false;
	}
    }

    void CheckWallCollision() {

        if (velocity.x != 0 || velocity.y != 0) {
            // Hitting a side wall cancels horizontal speed and any trap push, so a blast cannot
            // grind the candle into a wall.
            if ((character.collisionFlags & CollisionFlags.Sides) != 0) {
                velocity.x = 0;
                trapVelocity.x = 0;
                trapVelocity.y = 0;
            }
        }

        if (!bIsFalling)
            if ((character.collisionFlags & CollisionFlags.Above) != 0) {
                bIsFalling = true;
            }
    }

    /// <summary>
    /// Respawn: returns the player to the spawn point, clears the burn, velocity and death state,
    /// resets every BaseTrap and swaps back to the main camera.
    /// </summary>
    void Reset()
    {
	candleFace.transform.localEulerAngles = new Vector3(0,290,0);
	candleFace.renderer.material.mainTexture = originalFaceTexture;
	camFadeScript.fadeSpeed = 0.25f;
	camFadeScript.fadeIn();
	
	// Zero smoothing snaps the camera to the spawn; deathTimerCannotDamage restores 0.2 after half
	// a second.
	MainCamera.GetComponent<CameraAttributes>().smoothTime = 0.0f;

	gravePlaced = false;

	lightEffects.HealthGood();

	playerIsOnPlatform = false;

	animationController.CrossFade("Candle Idle L", 0.5f);
	animationController["Candle Idle L"].speed = 1.0f;

	//Places the player at the correct spawn point
	transform.position = spawn.transform.position;

	SpawnParticleSystem.Play();
	spawnSound.Play();
	MeltParticleSystem.Stop();

	// Makes sure that the player isn't dependent on a parent.
	transform.parent = null;

	//Makes sure that the player doesn't start off with any velocity, or gravity.
	velocity = Vector3.zero;

	//Reset speed to default speed
	maxSpeed = maxSpeedOriginal;
	
	//Resets the player's jumping
	bJumpReleased = true;
	bIsFalling = true;

	// Undoes the particle speed boost only if a burn was active, matching the multiply in
	// BurnUpdate.
	if(bIsBurning){
		flameParticleSystem.startSpeed /= particleSpeedMod;
	}
        bIsBurning = false;

	lightEffects.Initialize();

	prevFrameYmovement = 0;

	//Resets all base trap objects
	BaseTrap[] traps = FindObjectsOfType(typeof(BaseTrap)) as BaseTrap[];

	for(int i = 0; i < traps.Length; i++)
		traps[i].Reset();

	deathPauseTimeCur = deathPauseTime;

	//Turn on flame particle system
	flameParticleSystem.Play();

	//Set up the burning ability
	burnCooldownCurrent = -.1f;
	forwardFallSpeed = 0;
	burnTime = burnTime;
	burnCooldown = burnCooldown;	
	healthCur = healthMax;
	bIsDead = false;

	//Enables the main camera, disables the lantern camera
	MainCamera.camera.enabled = true;
	MainCamera.GetComponent<AudioListener>().enabled = true;
	LanternCam.camera.enabled = false;
	LanternCam.GetComponent<AudioListener>().enabled = false;

	StartCoroutine(deathTimerCannotDamage(0.5f));
	Hidden = false;
	CanJump = true;
	CanMove = false;
    }
}
