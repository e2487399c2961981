/*
 * Drains the player's health while the player stays inside this trigger. Start finds the object
 * named "Player" and reads its late-bound "Player" component and melt particle system. Entering
 * starts a repeating drain and sets candleHurting. Leaving cancels the drain, stops the effects
 * and clears the flag.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class HeatDamageJS : MonoBehaviour
{
    public int damage;

    private bool dealtDamage;

    private GameObject player;

    // Used to access player's variables
    private object playerScript;

    private ParticleSystem meltPS;

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
        // The property is read by name at run time and coerced to ParticleSystem if it is some
        // other type.
        object meltSystem = UnityRuntimeServices.GetProperty(playerScript, "MeltParticleSystem");
        if( !(meltSystem is ParticleSystem) ) meltSystem = RuntimeServices.Coerce(meltSystem, typeof(ParticleSystem));
        meltPS = (ParticleSystem) meltSystem;
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if( hit.gameObject == player ) {
            // The zero delay makes the first drain happen at once, then every 0.5 seconds. With
            // damage 5, staying 1.2 seconds runs drain at 0, 0.5 and 1.0 seconds, removing 15.
            InvokeRepeating("drain", 0, 0.5f);
            RuntimeServices.SetProperty(playerScript, "candleHurting", true);
        }
    }
    
    public virtual void OnTriggerExit(Collider hit) {
        if( hit.gameObject == player ) {
            // With no arguments this cancels every pending Invoke on this behaviour, which here is
            // the repeating drain.
            CancelInvoke();
            meltPS.Stop();
            RuntimeServices.SetProperty(playerScript, "candleHurting", false);
            audio.Stop();
        }
    }

    public virtual void drain()
    {
        // Health is lowered only while bIsDead is false, so a dead player keeps its last health
        // value.
        if( RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "bIsDead"), false) ) {
            meltPS.Play();
            audio.Play();
            RuntimeServices.SetProperty(playerScript, "healthCur", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(playerScript, "healthCur"), damage));
        }
    }
}
