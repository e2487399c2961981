/*
 * Freezes the player when the player collides with this object. It sets the player's CanMove,
 * CanJump and candleScared flags by name, then spawns an ice block at the player, scaled to the
 * player's model and parented to the player.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class IceFreezeCandle : MonoBehaviour
{
    public GameObject iceBlock;
    public float timer;
    private GameObject player;
    private Transform playerModel;

    // Used to access player's variables
    private object playerScript;

    public IceFreezeCandle()
    {
        // Default value; timer is not read anywhere in this class.
        timer = 2;
    }

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
        // The model child is looked up once here and used later to size the ice block.
        playerModel = player.transform.FindChild("Candle Character");
    }

    public virtual void OnCollisionEnter(Collision hit)
    {
        if( hit.gameObject.name == "Player" ) {
            RuntimeServices.SetProperty(playerScript, "CanMove", true);
            RuntimeServices.SetProperty(playerScript, "CanJump", false);
            RuntimeServices.SetProperty(playerScript, "candleScared", true);
            GameObject playerIceBlock = ((GameObject) Instantiate(iceBlock, new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z), player.transform.rotation));
            // The block takes its size from the model's scale: a model of scale 20 gives a block
            // scale of 0.9, 1.0, 0.9.
            playerIceBlock.transform.localScale = new Vector3((playerModel.transform.localScale.x * 0.045f), (playerModel.transform.localScale.y * 0.05f), (playerModel.transform.localScale.z * 0.045f));
            // Parenting makes the block move with the player.
            playerIceBlock.transform.parent = player.transform;
        }
    }
}
