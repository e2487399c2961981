/*
 * Ice block that frees the player, either after five seconds or at once when the player presses
 * Burn inside it. Both paths set the player's CanMove and CanJump flags, spawn a break effect and
 * destroy the block. It also removes itself as soon as the player is dead.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class IceFreezeBreak : MonoBehaviour
{
    public GameObject destroyParticle;
    private GameObject player;

    // Used to access player's variables
    private object playerScript;

    private bool timerStarted;

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
    }

    public virtual void Update()
    {
        // The player's bIsDead flag is read by name on every frame.
        if( RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "bIsDead"), true) ) {
            Destroy(gameObject);
        }
        // timerStarted is set at the start of breakTimer, before its first wait, so only one timer
        // is ever started.
        if( !timerStarted ) {
            StartCoroutine(breakTimer());
        }
    }

    public virtual void OnTriggerStay(Collider hit)
    {
        if( hit.gameObject.name == "Player" && Input.GetButton("Burn") ) {
            // CanMove and CanJump get the reverse of the values IceFreezeCandle sets when it
            // freezes the player.
            RuntimeServices.SetProperty(playerScript, "CanMove", false);
            RuntimeServices.SetProperty(playerScript, "CanJump", true);
            Instantiate(destroyParticle, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
            Destroy(gameObject);
        }
    }

    public virtual IEnumerator breakTimer()
    {
        timerStarted = true;
        // After five seconds the block breaks with the same steps as the Burn path.
        yield return new WaitForSeconds(5);
        RuntimeServices.SetProperty(playerScript, "CanMove", false);
        RuntimeServices.SetProperty(playerScript, "CanJump", true);
        Instantiate(destroyParticle, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
        Destroy(gameObject);
    }
}
