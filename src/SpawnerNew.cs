/*
 * Spawns a copy of object1 or, by chance, object2 at spawnPoint each time a countdown runs out,
 * and destroys those copies when they enter its own trigger. The countdown is spawnRate itself,
 * which Update lowers each frame and resets after a spawn, so the Inspector value is kept in
 * originalspawnRate.
 */
using System;
using UnityEngine;
[Serializable]
public class SpawnerNew : MonoBehaviour{
	public GameObject object1 = null;
	public GameObject object2 = null;
	public float percentageObject2_Spawns = 25;
	private float percentageSpawn;
	public float spawnRate = 1;
	public float timerVariance = 1;
	public Transform spawnPoint = null;
	public bool randomizeRotation = true;
	private float nextSpawn;
	private float originalspawnRate;
	public virtual  void  Start (){
		// This must run before the first Update lowers spawnRate, or the base interval would be
		// lost.
		originalspawnRate = spawnRate;
	}
	public virtual  void  Update (){
		spawnRate -= Time.deltaTime;
		// The first spawn comes once the initial spawnRate seconds have passed.
		if (! (spawnRate > 0)){
			Quaternion spawnRotation;
			if (randomizeRotation)spawnRotation = Quaternion.Euler(UnityEngine.Random.Range(- 15, 15), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(- 10, 10));
			else spawnRotation = Quaternion.Euler(0, 0, 0);
			// Values 0 to 25 out of 0 to 99 pick object2, a 26 in 100 chance at the default.
			percentageSpawn = UnityEngine.Random.Range(0, 100);
			if (! (percentageSpawn > percentageObject2_Spawns) && object2 != null){
				UnityEngine.Object.Instantiate(object2, spawnPoint.position, spawnRotation);
			}
			else{
				UnityEngine.Object.Instantiate(object1, spawnPoint.position, spawnRotation);
			}
			// Unlike Spawner, the variance adds time: with spawnRate 1 and timerVariance 1, the
			// next spawn comes after 1 to 2 seconds.
			spawnRate = originalspawnRate + UnityEngine.Random.Range(0f, timerVariance);
		}
	}
	public virtual  void  OnTriggerEnter (Collider hit){
		// Copies carry the prefab name plus "(Clone)", so only this spawner's output is destroyed
		// here.
		if (hit.gameObject.name == object1.name + "(Clone)" || (object2 != null && hit.gameObject.name == object2.name + "(Clone)"))UnityEngine.Object.Destroy(hit.gameObject);
	}
	public virtual  void  Main (){
	}
}
