/*
 * On entry of the object named Player, sets Switch false on the parent's MovePlat and logs a
 * message.
 */
using UnityEngine;

[System.Serializable]
public class PlatformCollisionReverseDirectionCheck : MonoBehaviour 
{
    private MovePlat platform;

    public void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "Player")
        {
            ((MovePlat)transform.parent.GetComponent(typeof(MovePlat))).Switch = false;
            Debug.Log("Hit!");
        }
    }
}
