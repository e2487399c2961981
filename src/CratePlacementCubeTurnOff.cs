/*
 * Marks a crate drop spot. When an object named Crate or Crate Metal enters the trigger, the cube
 * grows in quick steps, hides its renderer, and returns to its start scale; crateInPlace keeps
 * this to one run.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class CratePlacementCubeTurnOff : MonoBehaviour
{

    private bool crateInPlace = false;
    Vector3 scaleOriginal;

    // Use this for initialization
    public virtual void Start()
    {
        scaleOriginal = transform.localScale;
    }

    /// <summary>
    /// Unity runs a trigger handler that returns IEnumerator as a coroutine, so the waits below
    /// spread the growth over time.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "Crate" || hit.gameObject.name == "Crate Metal")
        {
            if (!crateInPlace)
            {
                for (int i = 0; i < 6; i++)
                {
                    transform.localScale = transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);
                    yield return new WaitForSeconds(0.01f);
                }
                // Twelve steps of 0.1 add 1.2 per axis, so a unit cube reaches 2.2; this loop just
                // waits longer per step.
                for (int i = 0; i < 6; i++)
                {
                    transform.localScale = transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);
                    yield return new WaitForSeconds(0.015f);
                }
                transform.renderer.enabled = false;
                crateInPlace = true;
                transform.localScale = scaleOriginal;
            }
        }
    }
}
