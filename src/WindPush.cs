using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

/// <summary>
/// Parents the player to this object while in the trigger so the player moves with it.
/// </summary>
[Serializable]
public class WindPush : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        if (((Component)other).gameObject.name != "Player")
            return;
        ((Component)other).transform.parent = ((Component)this).transform;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (((Component)other).gameObject.name != "Player")
            return;
        ((Component)this).transform.DetachChildren();
        Debug.Log((object)"Player detached!");
    }
}
