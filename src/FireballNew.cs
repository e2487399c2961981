/*
 * Spawns fireballs at random intervals: each time Time.time passes nextSpawn, Update starts a
 * coroutine that plays the child swirl effect, waits 0.25 seconds, then creates the prefab at
 * spawnPoint and moves it along x at Speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FireballNew : MonoBehaviour{
	public GameObject fireball;
	public float Speed = 4;
	public float spawnTimer = 1;
	public float timerVariance = 1;
	public Transform spawnPoint;
	private float nextSpawn;
	private float audioVolOriginal;
	private bool volumeUp;
	private GameObject fireballClone;
	private bool fireballDisappear;
	private Transform fireballSwirl;
	public void Start(){
		fireballSwirl = this.transform.FindChild("Spawn Point");
	}
	public void Update(){
		if (! (Time.time < nextSpawn))
		{
			StartCoroutine_Auto(createFireball());
			// With spawnTimer 2 and timerVariance 4, the next gap falls between 0.5 and 2 seconds;
			// the defaults of 1 and 1 give exactly one second.
			nextSpawn = Time.time + Random.Range(spawnTimer / timerVariance, spawnTimer);
		}
	}
	public IEnumerator createFireball(){
		fireballSwirl.particleSystem.Play();
		yield return new WaitForSeconds(0.25f);
		// The shared fireballClone field is only used between here and the end without a yield, so
		// overlapping coroutines do not mix up clones.
		fireballClone = (GameObject) Instantiate(fireball, new Vector3(spawnPoint.position.x, spawnPoint.position.y, spawnPoint.position.z), transform.rotation);
		if (Speed >= 0)
		{
			fireballClone.transform.particleSystem.startRotation = 0;
		}
		else
		{
			// About pi radians, turning the particles half a turn for leftward travel.
			fireballClone.transform.particleSystem.startRotation = 3.14f;
		}
		// Velocity is a struct copy, so it is edited and then assigned back.
		Vector3 fireballVelo = fireballClone.rigidbody.velocity;
		fireballVelo.x = Speed;
		fireballClone.rigidbody.velocity = fireballVelo;
	}
}
