using UnityEngine;

[System.Serializable]
public class RainSafeZone : MonoBehaviour 
{
    private GameObject player;
    private dynamic playerScript;

    public void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
    }

    /// <summary>
    /// Leaving any safe zone sets CanDamage true, even if the player is still inside another zone.
    /// </summary>
    public void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject == player) // if the player is in a safe zone, it can't be damaged
            playerScript.CanDamage = false;

        // Unity appends "(Clone)" to instantiated names, so only spawned rain matches.
        if (hit.gameObject.name == "Rain Collision(Clone)") // if any spawn particle that has its clone name, stop its particle effects
            hit.particleSystem.Stop();
    }

    public void OnTriggerExit(Collider hit)
    {
        if (hit.gameObject == player)
            playerScript.CanDamage = true;
    }
}
