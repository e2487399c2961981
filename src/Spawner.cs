/*
 * Spawns a copy of object1 or, by chance, object2 at spawnPoint whenever Time.time reaches the
 * next scheduled time, and destroys those copies when they enter its own trigger.
 */
using System;
using UnityEngine;
[Serializable]
public class Spawner : MonoBehaviour{
	public GameObject object1 = null;
	public GameObject object2 = null;
	public float percentageObject2_Spawns = 25;
	private float percentageSpawn;
	public float spawnTimer = 1;
	public float timerVariance = 1;
	public Transform spawnPoint = null;
	public bool radomizeRotation = true;
	private float nextSpawn;
	public virtual  void  Update (){
		if (! (Time.time < nextSpawn)){
			Quaternion spawnRotation;
			// The integer ranges exclude their upper bound, so tilts run from -15 to 14 and from
			// -10 to 9 degrees.
			if (radomizeRotation)spawnRotation = Quaternion.Euler(UnityEngine.Random.Range(- 15, 15), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(- 10, 10));
			else spawnRotation = Quaternion.Euler(0, 0, 0);
			// The integer Range gives 0 to 99, and values up to 25 pick object2, so the default 25
			// gives a 26 in 100 chance.
			percentageSpawn = UnityEngine.Random.Range(0, 100);
			if (! (percentageSpawn > percentageObject2_Spawns) && object2 != null){
				UnityEngine.Object.Instantiate(object2, spawnPoint.position, spawnRotation);
			}
			else{
				UnityEngine.Object.Instantiate(object1, spawnPoint.position, spawnRotation);
			}
			// With spawnTimer 1 and timerVariance 2, the next spawn is due 0.5 to 1 second from
			// now; with a variance of 1 the gap is always spawnTimer.
			nextSpawn = Time.time + UnityEngine.Random.Range(spawnTimer / timerVariance, spawnTimer);
		}
	}
	public virtual  void  OnTriggerEnter (Collider hit){
		// Unity names instantiated copies after the prefab with "(Clone)" appended, which is how
		// this matches only this spawner's output.
		if (hit.gameObject.name == object1.name + "(Clone)" || (object2 != null && hit.gameObject.name == object2.name + "(Clone)"))UnityEngine.Object.Destroy(hit.gameObject);
	}
	public virtual  void  Main (){
	}
}
