/*
 * Patrols and shoots at the player exactly as the fire enemy does, and also reacts to triggers. A
 * bullet named Bullet(Clone) entering its trigger shrinks it, and Update destroys it once its x
 * scale reaches 0.65. When the player enters, the player's movement flags are changed and an ice
 * block is spawned on the player. ShootIce stops the patrol, lobs one shot whose speed grows with
 * distance, waits fireRate and then resumes at the last patrol speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI_Ice_Enemy : MonoBehaviour {
	
	public float Speed = 2;
	public int travelDistance = 2;
	public float fireRange = 5;
	public float fireRate = 1;

	private GameObject face;
	private bool iceEnemyIsDead;
	
	public float bulletSpeed = 8;

	public GameObject bullet;
	public GameObject collisionParticle;

	public GameObject fireTell;
	public GameObject iceBlock;
	public ParticleSystem hitParticle;
	public GameObject destroyParticle;
	
	float scale;
	
	Vector3 startingPosition;  
	
	Vector2 velocity;
	
	GameObject player;
	
	object playerScript;

	
	bool hasShot;
	bool Switch;
	
	RaycastHit hit;
	
	float timeSinceLastCollision;
	Vector2 originalVelocity;
	
	/// <summary>
	/// Child "Candle Character" of the player; its scale sizes the ice block.
	/// </summary>
	Transform playerModel;
	// Use this for initialization
	
	public virtual void Start () {
	
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		playerModel = player.transform.FindChild("Candle Character");
		
		face = this.transform.FindChild("Face").gameObject;
		
		startingPosition = this.transform.position;  // save starting position of object
		velocity.x = Speed;
		
		originalVelocity.x = velocity.x;
		
		Physics.IgnoreCollision(player.collider, this.collider);
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		scale = this.transform.localScale.x;
		
		// The Vector2 has y 0, so vertical and depth velocity are cleared each frame; ShootIce
		// sets x to 0 to hold the enemy still.
		rigidbody.velocity = velocity;
		
		float distance = Vector3.Distance(this.transform.position, startingPosition);  // determine distance from starting position  
	
		
		// Only the cast on the side of motion counts, from half a unit below center; with
		// velocity.x at 0 both fail, so no extra ShootIce starts while one is running.
		if (Physics.Raycast(new Vector3(this.transform.position.x , this.transform.position.y - .5f, this.transform.position.z), Vector3.right, out hit, fireRange) && hit.collider.gameObject.name == "Player" && !(velocity.x <= 0))
		{

			StartCoroutine(ShootIce());

			
		}
		else if (Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y - .5f, this.transform.position.z), Vector3.left, out hit, fireRange) && hit.collider.gameObject.name == "Player" && !(velocity.x >= 0))
		{

			
			StartCoroutine(ShootIce());

		}
				
					
		
		// Switch makes the turn happen once per crossing of travelDistance; it clears only after
		// the enemy is back inside that radius.
		if (distance > travelDistance && !Switch)
		{
			Switch = true;

			
			velocity.x = velocity.x*-1;	
			originalVelocity.x = velocity.x;

		}
	
		else if (distance < travelDistance && Switch)
		{
			Switch = false;
		}
		
		
	 	if (velocity.x > 0)
		{
			face.transform.localEulerAngles = new Vector3(0, 290, 0);
		}
		
		else if (velocity.x < 0)
		{
			face.transform.localEulerAngles = new Vector3(0, -290, 0);
		}
		
	
	// Damage comes from the 0.025 shrink per bullet in OnTriggerEnter; starting from scale 1,
	// about 14 hits reach 0.65.
	if (scale <= 0.65f)
	{
		if (!iceEnemyIsDead)
		{
			Instantiate (destroyParticle, new Vector3(this.transform.position.x,this.transform.position.y, this.transform.position.z), this.transform.rotation);
			
			iceEnemyIsDead = true;
		}
		
		if (iceEnemyIsDead == true)
		{
			Destroy(this.gameObject);
		}
			
	}
}

	/// <summary>
	/// Written as a coroutine so a bullet hit can wait 0.25 s and then crossfade the Model child
	/// from the hit animation back to "Ice Monster Animation".
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.name == "Bullet(Clone)")
		{
			hit.particleSystem.Stop();
			Destroy(hit.gameObject);
		
			this.transform.localScale = this.transform.localScale - new Vector3(0.025f, 0.025f, 0.025f);
			audio.Play();
			
			this.transform.FindChild("Model").animation.Play("Ice Monster Hit Animation");
			
			hitParticle.Play();
			
			yield return new WaitForSeconds(0.25f);
			
			
			this.transform.FindChild("Model").animation.CrossFade("Ice Monster Animation", .25f);
		
		}
		
		else if (hit.gameObject.name == "Player")
		{
		
		
			// playerScript is typed as object, so these flags are set by property name through the
			// Boo runtime; a property missing on Player fails only at run time.
			Boo.Lang.Runtime.RuntimeServices.SetProperty(playerScript, "CanMove", true);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(playerScript, "CanJump", false);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(playerScript, "candleScared", true);
			
			GameObject iceBlockClone = Instantiate(iceBlock, new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z), player.transform.rotation) as GameObject;
			// Sized from the player model's scale; a model scale of 20 on each axis gives a block
			// of 0.9 × 1.0 × 0.9.
			iceBlockClone.transform.localScale = new Vector3((playerModel.transform.localScale.x) * 0.045f, playerModel.transform.localScale.y * 0.05f, playerModel.transform.localScale.z * 0.045f);
			
			
			// Parented to the player so the block moves with it.
			iceBlockClone.transform.parent = player.transform;
			
		}
	}
	
	public virtual IEnumerator ShootIce()
	{

		if (!hasShot)
		{
			
			
			velocity.x = 0;
			yield return new WaitForSeconds(0.25f);

			float distance = Vector3.Distance(this.transform.position, player.transform.position);
		

			
			GameObject shot = Instantiate(bullet, new Vector3(this.transform.position.x, this.transform.position.y + Random.Range(.15f, .25f), this.transform.position.z), this.transform.rotation) as GameObject;
				

				transform.collider.enabled = false;
				
				// Speed is bulletSpeed times the distance to the player, and y is then forced to
				// 7; e.g. 8 × 2 units gives 16 along the aim.
				shot.rigidbody.velocity = (new Vector3(player.transform.position.x, player.transform.position.y,player.transform.position.z) - this.transform.position).normalized*bulletSpeed*distance;

				Vector3 shotVelocity = shot.rigidbody.velocity;
				shotVelocity.y = 7;
				shot.rigidbody.velocity = shotVelocity;

			hasShot = true;
			audio.pitch = Random.Range(.4f, .6f);
			audio.Play();
			
			yield return new WaitForSeconds(fireRate);


			transform.collider.enabled = true;
			// The player/enemy ignore is reapplied after the collider is re-enabled.
			Physics.IgnoreCollision(player.collider, this.collider);
			
			
			velocity.x = originalVelocity.x;
			hasShot = false;

		}

	}
	
	
}
