/*
 * Sets the parent object burning when a trigger with a fire-source name enters, and puts it out
 * when a water or wind trigger enters. OnTriggerEnter starts the particles, sound and light and
 * switches on fireDamage after a short random delay. Update then raises emission and volume and
 * drains health each frame. Once burning has stopped with health at or below zero or the timer run
 * out, the parent is hidden, may drop one item and is destroyed a second later.
 */
using UnityEngine;
using System.Collections;

public class FireDestroy : MonoBehaviour {
	
	
	public GameObject fireDamage;
	
	public Light fireLight;
	
	public ParticleSystem fire;
	public ParticleSystem smoke;
	
	
	private float objectHealth = 5f;
	
	private float audioVolOriginal;
	
	private bool fireIsOn = false;
	
	private float timer = 10f;
	
	private bool objectIsDestroyed = false;
	
	private float objectHealthOriginal;
	
	
	public Texture spawnItemTexture;
	private bool preventDamage = false;
	
	private GameObject player;
	private System.Object playerScript;
	
	public GameObject fireOrb;
	public GameObject otherObject;
	
	public bool spawnShard = false;
	private bool shardSpawned = false;
	
	// Use this for initialization
	void Start () {
		player=GameObject.Find("Player");
		playerScript=player.GetComponent("Player");
		fireDamage.transform.active = false;
		audioVolOriginal = audio.volume;
		
		objectHealthOriginal = objectHealth;
		
		if (spawnShard==true)
			transform.parent.renderer.material.mainTexture=spawnItemTexture;
	}
	
	// Update is called once per frame
	
	void Update () {
		if(fireIsOn) {
			timer -= Time.deltaTime;
			// Health falls 0.01 per frame, not per second: from 5, about 500 burning frames take
			// it below zero, fewer after the 0.5 each igniting hit removes.
			objectHealth -= 0.01f;
			// Emission grows 0.15 per frame only while the fire rate is at most 50.
			if (fire.emissionRate <= 50) {
				
				fire.emissionRate = fire.emissionRate + 0.15f;
				smoke.emissionRate = smoke.emissionRate + 0.15f;
			}
			
			// Only health below zero stops the burning; the timer alone does not, and the next
			// Update takes the destroy branch.
			if (objectHealth < 0)
				fireIsOn = false;
			else
				fireIsOn = true;
			
			audio.volume +=.001f;
			
		} else if (objectHealth <= 0||timer <= 0) {
			
			// This branch runs every frame until the parent is destroyed, so destroyObject is
			// started again each frame and shardSpawned keeps the drop to one.
			objectIsDestroyed = true;
			fireDamage.transform.active = false;
			
			volumeDecrease();
			
			StartCoroutine(destroyObject());
			
		}
	}
	
	IEnumerator OnTriggerEnter (Collider hit) {

        

		// Only these exact names ignite; spawned copies carry Unity's "(Clone)" suffix.
		if (hit.gameObject.name == "Bullet(Clone)" || hit.gameObject.name == "Fire Damage" || hit.gameObject.name == "TNT Damage Area Large(Clone)" || hit.gameObject.name == "TNT Damage Area Med(Clone)" || hit.gameObject.name == "Flame Trap" || hit.gameObject.name == "Rope Fire Trigger" || hit.gameObject.name == "Candle Toss(Clone)")
		if (!preventDamage) {
				
				// Touching another fire's damage area sets preventDamage, so later igniting hits
				// are ignored until the fire is put out.
				if (hit.gameObject.name=="Fire Damage") {
					preventDamage = true;
					
				}
				fire.Play();
				smoke.Play();
				fireIsOn = true;		
				
				objectHealth -=.5f;
				
				if (!audio.isPlaying) {
					
					audio.pitch = Random.Range(0.95f,1.05f);
					audio.Play();
					fireLight.enabled = true;
				}
				// Each igniting hit adds 25 to both rates while the fire rate is at most 100.
				if (fire.emissionRate <= 100 && fireIsOn) {
					
					fire.emissionRate = fire.emissionRate + 25;
					smoke.emissionRate = smoke.emissionRate + 25;
				}
				
				yield return new WaitForSeconds(Random.Range(.3f,.6f));
				fireDamage.transform.active = true;
				yield break;
			} 
		

		// The player ignites only objects whose parent is named Grass Ignite, and this path
		// ignores preventDamage.
		if (hit.gameObject.name == "Player" && transform.parent.name == "Grass Ignite") {
			
			if (hit.gameObject.name=="Fire Damage") {
				preventDamage = true;
				
			}
			fire.Play();
			smoke.Play();
			fireIsOn = true;		
			
			objectHealth -=.5f;
			
			if (!audio.isPlaying) {
				
				audio.pitch = Random.Range(0.95f,1.05f);
				audio.Play();
				fireLight.enabled = true;
			}
			if (fire.emissionRate <= 100 && fireIsOn) {
				
				fire.emissionRate = fire.emissionRate + 25;
				smoke.emissionRate = smoke.emissionRate + 25;
			}
			
			yield return new WaitForSeconds(Random.Range(.3f,.6f));
			fireDamage.transform.active = true;
			
		} else if (hit.gameObject.name == "Water" || hit.gameObject.name == "Rain Collision(Clone)" || hit.gameObject.name == "Bullet_Water(Clone)" || hit.gameObject.name == "Water Enemy" || hit.gameObject.name == "Wind Box(Clone)" || hit.gameObject.name == "Dust Devil") {
			fireIsOn = false;
			
			//Fade the volume down
			audio.volume -= 1;
			yield return new WaitForSeconds(0.1f);
			audio.volume -= 1;
			yield return new WaitForSeconds(0.1f);
			audio.volume -= 1;
			yield return new WaitForSeconds(0.1f);
			audio.volume -= 1;
			yield return new WaitForSeconds(0.1f);
			audio.volume -= 1;
			
			
			fire.emissionRate = 0;
			smoke.emissionRate = 0;
			fireLight.enabled = false;
			fireDamage.transform.active = false;
			
			// A put-out object gets its full health and timer back, so relighting it starts the
			// burn again.
			objectHealth = objectHealthOriginal;
			timer = 10f;
			preventDamage = false;
		}
	}
	
	
	IEnumerator destroyObject() {
		transform.parent.rigidbody.isKinematic = true;
		transform.parent.renderer.enabled = false;
		transform.parent.collider.enabled = false;
		
		fireDamage.transform.active = false;
		
		fire.emissionRate = 0;
		smoke.emissionRate = 0;
		fireLight.enabled = false;
		
		if (spawnShard==true && !shardSpawned) {
			// The integer overload excludes 5, so 0, 1 or 2 (3 in 5) drops fireOrb and 3 or 4
			// drops otherObject.
			if (Random.Range(0,5)<=2)
				Instantiate(fireOrb, new Vector3(transform.position.x, transform.position.y + .25f, transform.position.z), Quaternion.identity);
			else
				Instantiate(otherObject, new Vector3(transform.position.x, transform.position.y + .25f, transform.position.z), Quaternion.identity);
			
			shardSpawned=true;
		}
		
		yield return new WaitForSeconds(1);
		transform.active = false;
		Destroy(transform.parent.gameObject);
	}
	
	
	public void volumeDecrease() {
		// Scaled by frame time, so each call lowers the volume by one per second.
		audio.volume -= 1 * Time.deltaTime;
	}
}
