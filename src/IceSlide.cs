/*
 * Starts an ice slide when the player enters this trigger moving fast enough sideways, and ends it
 * on exit. All player fields are read and written by name at run time. The player's horizontal
 * velocity picks the direction of a fixed trap velocity, and playerOnIce marks that the slide is
 * active.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class IceSlide : MonoBehaviour
{
    private GameObject player;

    // Used to access player's variables
    private object playerScript;

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Moving right faster than 0.3 sets trapVelocity.x to 3. For example, velocity.x 0.5 gives
        // 3. Speeds from -0.3 to 0.3 match neither branch and leave playerOnIce unchanged.
        if( (other.gameObject.name == "Player") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(playerScript, "velocity"), "x"), 0.3f)) ) {
            object trapVelocity = UnityRuntimeServices.GetProperty(playerScript, "trapVelocity");
            RuntimeServices.SetProperty(trapVelocity, "x", 3);
            // trapVelocity is a value type, so the late-bound read gives a copy. The changed copy
            // must be written back to the player, or the new x value is lost.
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(playerScript, "trapVelocity", trapVelocity) });
            RuntimeServices.SetProperty(playerScript, "playerOnIce", true);
        }
        // Mirror of the branch above: moving left faster than 0.3 sets trapVelocity.x to -3.
        if( (other.gameObject.name == "Player") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(playerScript, "velocity"), "x"), -0.3f)) ) {
            object trapVelocity = UnityRuntimeServices.GetProperty(playerScript, "trapVelocity");
            RuntimeServices.SetProperty(trapVelocity, "x", -3);
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(playerScript, "trapVelocity", trapVelocity) });
            RuntimeServices.SetProperty(playerScript, "playerOnIce", true);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Leaving clears playerOnIce whatever the speed. trapVelocity is left as it was.
        if( other.gameObject.name == "Player" ) {
            RuntimeServices.SetProperty(playerScript, "playerOnIce", false);
        }
    }
}
