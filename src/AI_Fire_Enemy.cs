/*
 * Patrols an enemy back and forth along x around its start point and shoots at the player when the
 * player is ahead of it within fireRange. Start caches the player, the Face child and the start
 * position, and sets the patrol speed. Each Update writes the velocity field into the rigidbody,
 * turns at travelDistance, faces the Face child along the motion and destroys the enemy once its x
 * scale is 0.65 or less. ShootFire halts the patrol, fires one arcing bullet, waits fireRate and
 * then restores the saved speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI_Fire_Enemy : MonoBehaviour {

	public float Speed = 2;
	public int travelDistance = 2;
	public float fireRange = 5;
	public float fireRate = 1;

	private GameObject face;
	private bool EnemyIsDead;

	public float bulletSpeed = 8;

	public GameObject bullet;
	public GameObject collisionParticle;

	public GameObject fireTell;
	public ParticleSystem hitParticle;
	public GameObject destroyParticle;

	float scale;
	
	Vector3 startingPosition;  

	Vector2 velocity;

	GameObject player;
	
	object playerScript;
	

	bool hasShot;
	/// <summary>
	/// Set on the frame the enemy passes travelDistance and cleared once it is back inside, so it
	/// turns once per crossing; e.g. start x=0, Speed 2, travelDistance 2: past x=2 velocity
	/// becomes -2, and back inside 2 Switch clears so passing x=-2 turns it again.
	/// </summary>
	bool Switch;
	
	RaycastHit hit;
	
	float timeSinceLastCollision;
	/// <summary>
	/// Patrol speed restored after a shot; it is rewritten on each turn so a shot taken on the
	/// return leg resumes that direction.
	/// </summary>
	Vector2 originalVelocity;
	// Use this for initialization
	
	public virtual void Start () {

		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		
		face = this.transform.FindChild("Face").gameObject;
		
		startingPosition = this.transform.position;  // save starting position of object
		velocity.x = Speed;
		
		originalVelocity.x = velocity.x;
		
		Physics.IgnoreCollision(player.collider, this.collider);

	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		scale = this.transform.localScale.x;
		
		// velocity.y is never set, so this zeroes the body's vertical and depth motion every
		// frame; a velocity.x of 0 written by ShootFire stops the enemy.
		rigidbody.velocity = velocity;
		
		float distance = Vector3.Distance(this.transform.position, startingPosition);  // determine distance from starting position  
	

		// Casts from half a unit below center, but only toward the side it is moving to, and the
		// hit must be named Player; while velocity.x is 0 neither cast counts, so no new ShootFire
		// starts during a shot.
		if (Physics.Raycast(new Vector3(this.transform.position.x , this.transform.position.y - .5f, this.transform.position.z), Vector3.right, out hit, fireRange) && hit.collider.gameObject.name == "Player" && !(velocity.x <= 0))
		{

			StartCoroutine(ShootFire());
			
		}
		else if (Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y - .5f, this.transform.position.z), Vector3.left, out hit, fireRange) && hit.collider.gameObject.name == "Player" && !(velocity.x >= 0))
		{

			
			StartCoroutine(ShootFire());

		}
				
					
		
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
		
	
	// At x scale 0.65 or less the death particle is spawned once and the object destroyed.
	if (scale <= 0.65f)
	{
		if (!EnemyIsDead)
		{
			Instantiate (destroyParticle, new Vector3(this.transform.position.x,this.transform.position.y, this.transform.position.z), this.transform.rotation);
			
			EnemyIsDead = true;
		}
		
		if (EnemyIsDead == true)
		{
			Destroy(this.gameObject);
		}
			
	}
}
	
	public virtual IEnumerator ShootFire()
	{

		if (!hasShot)
		{
			
			
			velocity.x = 0;
			yield return new WaitForSeconds(0.25f);

			float distance = Vector3.Distance(this.transform.position, player.transform.position);
		

			
			GameObject shot = Instantiate(bullet, new Vector3(this.transform.position.x, this.transform.position.y + Random.Range(.15f, .25f), this.transform.position.z), this.transform.rotation) as GameObject;
				

				transform.collider.enabled = false;
				
				// Aim direction times bulletSpeed times distance, so farther targets get faster
				// shots; bulletSpeed 8 with the player 3 units away gives 24 before y is replaced.
				shot.rigidbody.velocity = (new Vector3(player.transform.position.x, player.transform.position.y,player.transform.position.z) - this.transform.position).normalized*bulletSpeed*distance;

				Vector3 shotVelocity = shot.rigidbody.velocity;
				// A fixed upward 7 replaces the aimed vertical part, so every shot arcs the same
				// way whatever the height difference.
				shotVelocity.y = 7;
				shot.rigidbody.velocity = shotVelocity;

			hasShot = true;
			audio.pitch = Random.Range(.4f, .6f);
			audio.Play();
			
			yield return new WaitForSeconds(fireRate);


			// IgnoreCollision with the player is applied again after the collider is turned back
			// on.
			transform.collider.enabled = true;
			Physics.IgnoreCollision(player.collider, this.collider);
			
			
			velocity.x = originalVelocity.x;
			hasShot = false;

		}

	}
	

}
