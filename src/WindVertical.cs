/*
 * Spawns wind puffs that travel along the y axis. Update starts createWind whenever Time.time
 * passes nextSpawn. Each coroutine plays the "Spawn Point" child's particles, waits one second,
 * then creates the wind prefab and sets its rigidbody's y velocity to Speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class WindVertical : MonoBehaviour
{
    public GameObject wind;
    public float Speed;
    public float spawnTimer;
    public float timerVariance;
    public Transform spawnPoint;
    private float nextSpawn;
    private float audioVolOriginal;
    private bool volumeUp;
    private GameObject windClone;
    private bool cloudDisappear;
    private Transform windSwirl;

	public WindVertical()
	{
		Speed = 4f;
		spawnTimer = 1f;
		timerVariance = 1f;
	}

	public virtual void Start()
	{
		windSwirl = transform.FindChild("Spawn Point");
	}

	public virtual void Update()
    {
        if (!(Time.time < nextSpawn))
        {
            StartCoroutine_Auto(createWind());
            // The next spawn comes a random time between spawnTimer / timerVariance and spawnTimer
            // later, for example 2 to 4 seconds for values of 4 and 2.
            nextSpawn = Time.time + Random.Range(spawnTimer / timerVariance, spawnTimer);
        }
    }

	public virtual IEnumerator createWind()
	{
		windSwirl.particleSystem.Play();
        yield return new WaitForSeconds(1f);
		// The clone appears half a unit lower in z than spawnPoint.
		windClone = (GameObject)Instantiate(
			wind,
			new Vector3(
				spawnPoint.position.x,
				spawnPoint.position.y,
				spawnPoint.position.z - 0.5f),
			transform.rotation);
		if (Speed >= 0)
			windClone.transform.particleSystem.startRotation = 0f;
		else
			windClone.transform.particleSystem.startRotation = 3.14f;
		Vector3 velocity = windClone.rigidbody.velocity;
		velocity.y = Speed;
		windClone.rigidbody.velocity = velocity;
	}
}
