using UnityEngine;
using System.Collections;

[System.Serializable]
public class RainNew : MonoBehaviour
{
    public float rainSpeed = 3;
    public GameObject Rain;

    public float spawnTimer = 1;
    public float timerVariance = 1;

    public float destroyTime;

    private GameObject objectClone;

    private float nextSpawn = 0;
    private Color cloudOriginalColor;

    public void Start()
    {
    }

    public void Update() // Called per frame
    {
        // Each drop spawns 0.25 along z from this object and needs a Rigidbody; only its y
        // velocity is overwritten.
        if (Time.time >= nextSpawn) // If current time >= to nextSpawn
        {
            GameObject clone = (GameObject)Instantiate(Rain, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.25f), transform.rotation); // you have to make it a gameObject so the particle spawns with gravity
            ParticleSystem particle = clone.GetComponent<ParticleSystem>();

            StartCoroutine(Pause()); // make sure this is a coroutine then put it in a coroutine (only) co-routines have this capability

            Vector3 velocity = clone.rigidbody.velocity;
            velocity.y = -rainSpeed;
            clone.rigidbody.velocity = velocity; // asssign new vector/cordinates/variable 

            // The next gap is random between spawnTimer/timerVariance and spawnTimer, e.g. 1 and 2
            // give 0.5 to 1 s; a timerVariance of 1 gives a fixed gap.
            nextSpawn = Time.time + Random.Range(spawnTimer / timerVariance, spawnTimer); // asssign new vector/cordinates/variable 

            // Particle lifetime is three quarters of destroyTime, e.g. 4 gives 3 s.
            particle.startLifetime = destroyTime - (destroyTime / 4);

            Destroy(clone, destroyTime);
        }
    }

    /// <summary>
    /// The renderer flickers three times over 0.3 s and ends hidden. The sound restarts only when
    /// it is not already playing.
    /// </summary>
    public IEnumerator Pause()
    {
        transform.renderer.enabled = true;
        //-----
        yield return new WaitForSeconds(0.05f);
        //-----

        transform.renderer.enabled = false;
        //-----
        yield return new WaitForSeconds(0.05f);
        //-----

        transform.renderer.enabled = true;
        //-----
        yield return new WaitForSeconds(0.05f);
        //-----

        transform.renderer.enabled = false;
        //-----
        yield return new WaitForSeconds(0.05f);
        //-----

        transform.renderer.enabled = true;
        //-----
        yield return new WaitForSeconds(0.05f);
        //-----

        transform.renderer.enabled = false;
        //-----
        yield return new WaitForSeconds(0.05f);
        //-----

        if (!audio.isPlaying)
        {
            audio.pitch = Random.Range(0.5f, 1.5f);
            audio.Play();
        }
    }
}
