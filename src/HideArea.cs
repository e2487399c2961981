/*
 * Sets the player's Hidden flag to true when the player enters this trigger and to false when the
 * player leaves.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HideArea : MonoBehaviour
{
    private GameObject player;

    // Used to access player's variables
    private object playerScript;

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        // The match is by reference to the object found in Start, so other colliders are ignored.
        if( hit.gameObject == player ) {
            RuntimeServices.SetProperty(playerScript, "Hidden", true);
        }
    }
    
    public virtual void OnTriggerExit(Collider hit)
    {
        if( hit.gameObject == player ) {
            RuntimeServices.SetProperty(playerScript, "Hidden", false);
        }
    }
}
