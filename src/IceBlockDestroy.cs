/*
 * Ice block that breaks after a set number of bullet hits. Each hit removes the bullet, shrinks
 * the block, and plays a sound and particle. At zero hits left it spawns a break effect and
 * removes itself.
 */
using UnityEngine;

[System.Serializable]
public class IceBlockDestroy : MonoBehaviour
{
    public ParticleSystem hitParticle;
    public GameObject destroyParticle;
    public int timesHit;
    private GameObject player;

    // Used to access player's variables
    private object playerScript;

    public IceBlockDestroy()
    {
        // Default hit count, which the Inspector can override.
        timesHit = 3;
    }

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
        hitParticle.transform.rotation = Quaternion.identity;
    }

    public virtual void OnCollisionEnter(Collision hit)
    {

        // Unity names instantiated copies by adding "(Clone)", so this matches spawned copies of a
        // prefab named Bullet.
        if( hit.gameObject.name == "Bullet(Clone)" ) {
            timesHit--;
            hit.gameObject.particleSystem.Stop();
            Destroy(hit.gameObject);
            // Each hit shrinks every axis by 0.1: a block of scale 1 ends at 0.7 after three hits.
            transform.localScale = (transform.localScale - new Vector3(0.1f, 0.1f, 0.1f));
            audio.Play();
            hitParticle.Play();
        }

        // This check runs on every collision, whatever hit the block.
        if( timesHit == 0 ) {
            Instantiate(destroyParticle, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
