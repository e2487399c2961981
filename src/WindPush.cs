/*
 * Carries the player along with this object by making it the player's parent while the player is
 * inside the trigger.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class WindPush : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name != "Player")
            return;
        other.transform.parent = transform;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name != "Player")
            return;
        // DetachChildren unparents every child of this object, not only the player.
        transform.DetachChildren();
        Debug.Log("Player detached!");
    }
}
