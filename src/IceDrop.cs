/*
 * Drops icicles when the player enters the trigger, on a roughly even chance. On success it spawns
 * three copies of the iceDrop prefab below the trigger, right to left, each with a random height
 * and a short random pause between them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IceDrop : MonoBehaviour
{
    public GameObject iceDrop;
    public bool objectActive;
    private GameObject iceDropClone;
    private int dropChance;

    public IceDrop()
    {
        // Spawning happens only while this is true.
        objectActive = true;
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, which allows the waits between
    /// drops.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider hit)
    {
        // The int overload excludes its upper bound, so this is 0 or 1 and the drop needs a 1. It
        // is re-rolled for every collider entering.
        dropChance = Random.Range(0, 2);
        if( (hit.gameObject.name == "Player") && (dropChance == 1) && (objectActive == true) ) {
            // The three drops sit 0.5 below the trigger, at x + 0.4, x, and x - 0.4.
            iceDropClone = ((GameObject) Instantiate(iceDrop, new Vector3((transform.position.x + 0.4f), (transform.position.y - 0.5f), transform.position.z), transform.rotation));
            Vector3 firstScale = iceDropClone.transform.localScale;
            // Integer overload again: the y scale becomes 1, 2 or 3.
            firstScale.y = Random.Range(1, 4);
            iceDropClone.transform.localScale = firstScale;
            // The float overload includes both ends, so the pause is between 0.1 and 0.6 seconds.
            yield return new WaitForSeconds(Random.Range(0.1f, 0.6f));
            iceDropClone = ((GameObject) Instantiate(iceDrop, new Vector3(transform.position.x, (transform.position.y - 0.5f), transform.position.z), transform.rotation));
            Vector3 secondScale = iceDropClone.transform.localScale;
            secondScale.y = Random.Range(1, 4);
            iceDropClone.transform.localScale = secondScale;
            yield return new WaitForSeconds(Random.Range(0.1f, 0.6f));
            iceDropClone = ((GameObject) Instantiate(iceDrop, new Vector3((transform.position.x - 0.4f), (transform.position.y - 0.5f), transform.position.z), transform.rotation));
            Vector3 thirdScale = iceDropClone.transform.localScale;
            thirdScale.y = Random.Range(1, 4);
            iceDropClone.transform.localScale = thirdScale;
        }
    }
}
