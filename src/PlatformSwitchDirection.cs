using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlatformSwitchDirection : MonoBehaviour 
{
    private GameObject balloon;

    private MovePlatNEW platform;
    private bool switchDirection;

    public void Start()
    {
        platform = (MovePlatNEW)transform.parent.GetComponent(typeof(MovePlatNEW));
    }



    /// <summary>
    /// Returning IEnumerator makes Unity run this as a coroutine. The platform stops for Pause
    /// seconds, then the speed it had is flipped, e.g. (2,0) becomes (-2,0).
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "Platform")
        {
            if (platform.Speed.x > 0 || platform.Speed.y > 0)
            {
                Vector2 speedBefore = platform.Speed;
                platform.Speed = new Vector2(0,0);
                yield return new WaitForSeconds(platform.Pause);
                platform.Speed = -speedBefore;
                // Ends here so the second check never sees the just-flipped negative speed and
                // pauses again.
                yield break;
            }
        }

        if (hit.gameObject.name == "Platform")
        {
            // A zero speed, as during a pause, matches neither check, so another hit mid-pause is
            // ignored.
            if (platform.Speed.x < 0 || platform.Speed.y < 0)
            {
                Vector2 speedBefore = platform.Speed;
                platform.Speed = new Vector2(0, 0);
                yield return new WaitForSeconds(platform.Pause);
                platform.Speed = -speedBefore;
            }
        }
    }
}
