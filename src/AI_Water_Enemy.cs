	/*
	 * Patrols an enemy back and forth along x around its start point. It shoots at the player when
	 * a ray cast in its direction of travel finds them within fireRange. Update sets the velocity,
	 * starts ShootWater and reverses at the patrol limit. ShootWater halts the enemy, fires one
	 * aimed shot and restores the saved speed after fireRate. OnTriggerEnter counts bullet hits,
	 * and Update destroys the enemy, leaving debris, once health reaches zero.
	 */
	using UnityEngine;
	using System.Collections;
	
	[System.Serializable]
	public class AI_Water_Enemy : MonoBehaviour {
		public float Speed = 2;
		public float travelDistance = 2;
		public float fireRange = 5;
		public float fireRate = 1;
		public float bulletSpeed = 8;
		public GameObject bullet;
		public GameObject collisionParticle;
		public GameObject fireTell;
	 	public int health = 5;
		public GameObject waterDebris;
		public AudioClip waterEnemyHit;
		
		Vector3 startingPosition;
		Vector2 velocity;
		GameObject player;
		bool hasShot;		
		/// <summary>
		/// True while the enemy is beyond travelDistance after a turn, so each crossing reverses it
		/// only once.
		/// </summary>
		bool Switch;
		RaycastHit hit;
		float timeSinceLastCollision;
		
		/// <summary>
		/// Patrol velocity that ShootWater restores after firing. It is updated on every turn.
		/// </summary>
		Vector2 originalVelocity;
		
		
		bool isDead;
		bool hitCounted;
		

		public virtual void Start () {
			player = GameObject.Find("Player");
			startingPosition = transform.position;
			velocity.x = Speed;
			originalVelocity.x = velocity.x;
			
			Physics.IgnoreCollision(player.collider, collider);	
		}
		
		
		public virtual void Update () {
			if(health <= 0 && !isDead)
			{
				isDead = true;
				
				transform.particleSystem.loop = false;
				Instantiate(waterDebris, transform.position, transform.rotation);
				
				Destroy(gameObject);
			}
			rigidbody.velocity = velocity;
			
			float distanceTraveled = Vector3.Distance(transform.position, startingPosition);				
				
			// A sighting counts only on the side the enemy is moving toward. While ShootWater
			// holds velocity.x at 0, neither branch passes, so no new shot starts.
			if (Physics.Raycast(transform.position, Vector3.right, out hit,fireRange) && hit.collider.gameObject.name == "Player" && velocity.x > 0)
			{
				StartCoroutine(ShootWater());
			}else if (Physics.Raycast(transform.position, Vector3.left, out hit, fireRange) && hit.collider.gameObject.name == "Player" && velocity.x < 0)
			{
				StartCoroutine(ShootWater());
				
			}	
				
			// For example, with start x = 0, travelDistance 2 and Speed 2: past x = 2 the velocity
			// becomes -2. Back inside that distance, Switch resets. Past x = -2 it turns again, so
			// the enemy patrols between -2 and 2.
			if(distanceTraveled > travelDistance && !Switch)
			{
				
				Switch = true;
				velocity.x = velocity.x * -1;
				originalVelocity.x = velocity.x;
			}else if(distanceTraveled < travelDistance && Switch)
			{
				Switch = false;
			}
		}
		
	public virtual IEnumerator OnTriggerEnter (Collider hit) {	
		// hitCounted opens a 0.2 s window in which further bullets do not cost health.
		if(hit.name == "Bullet(Clone)" && !hitCounted)
		{
			hitCounted = true;
			health--;
			
			Instantiate(collisionParticle, transform.position, transform.rotation);
			
			AudioSource.PlayClipAtPoint(waterEnemyHit, transform.position);
							
			yield return new WaitForSeconds(0.2f);
			hitCounted = false;
		}
	}		
	
	public virtual IEnumerator ShootWater () {

		if(!hasShot)
		{
			// Stopping movement also makes the Update ray checks fail, so no second shot is
			// queued.
			velocity.x = 0;
			//wind circle
			fireTell.particleSystem.Play();
			
			yield return new WaitForSeconds(0.25f);
			
			float distance = Vector3.Distance(transform.position, player.transform.position);
			
			GameObject shot = (GameObject)Instantiate(bullet, new Vector3(transform.position.x, transform.position.y + Random.Range(0.15f,0.25f), transform.position.z), transform.rotation);
			// The collider stays off until fireRate has passed.
			transform.collider.enabled = false;
			shot.rigidbody.velocity = (new Vector3(player.transform.position.x,player.transform.position.y+0.25f,player.transform.position.z) - transform.position).normalized * bulletSpeed;
			// Replaces the aimed vertical speed with a small random value, so the shot flies
			// almost level.
			shot.rigidbody.velocity = new Vector3(shot.rigidbody.velocity.x,Random.Range(0.05f,-0.05f),shot.rigidbody.velocity.z);
			
			hasShot= true;
			audio.pitch = Random.Range(0.4f,0.6f);
			audio.Play();
			yield return new WaitForSeconds(fireRate);
			transform.collider.enabled = true;
			
			// Applied again because Unity resets ignored pairs when a collider is disabled.
			Physics.IgnoreCollision(player.collider, collider);	
			velocity.x = originalVelocity.x;
			
			hasShot = false;
		}
	}
}
