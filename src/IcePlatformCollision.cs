/*
 * Holds a public timer value and a coroutine that waits zero seconds once and then ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IcePlatformCollision : MonoBehaviour
{
    public float timer;

    public virtual IEnumerator scaleUp()
    {
        yield return new WaitForSeconds(0);
    }
}
