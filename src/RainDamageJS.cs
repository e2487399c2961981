using UnityEngine;

[System.Serializable]
public class RainDamageJS : MonoBehaviour
{
    public int damageAmount; // this is how much damage the player will suffer when hit

    private bool dealtDamage; // damage check
    private GameObject player; // to make player = gameObject.name = "player"
    private dynamic playerScript; // to make player = gameObject.name = "player"

    /// <summary>
    /// An object named "Player" with a "Player" component must exist when Start runs.
    /// </summary>
    public void Start() // start being used to make sure all variables are declared BEFORE any other code needs it
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
    }


    public void OnTriggerEnter(Collider hit) // if the player gets hit by rain damage
    {
        if (hit.gameObject == player && !dealtDamage) // if the hit gameObject = player and damage has NOT been dealt
        {
            // The flag is cleared again within the same call, so it never blocks a later hit;
            // every entry deals damage.
            dealtDamage = true; // damage has been dealt
            playerScript.DamageAmount(damageAmount, false); // take X amount of damage on the player script
            dealtDamage = false;
        }
    }
}
