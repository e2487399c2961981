/*
 * While the object named Player stays in this trigger, its trapVelocity x is set to the parent
 * rigidbody's x velocity moved 0.1 further in its travel direction, and the other trapVelocity
 * axes keep their values.
 */
using UnityEngine;

[System.Serializable]
public class RiverBarrelVelocity : MonoBehaviour
{
    private GameObject playerScript;
    private float RiverSpeed;

    public void Start()
    {

    }

    public void OnTriggerStay(Collider other)
    {
        if (other.name == "Player") // if the send is the player
        {
            if (transform.parent.rigidbody.velocity.x > 0)
            {
                float pushSpeed = transform.parent.rigidbody.velocity.x + 0.1f;

                dynamic player = other.GetComponent("Player");
                Vector3 trapVelocity = player.trapVelocity;
                trapVelocity.x = pushSpeed;
                player.trapVelocity = trapVelocity;
            }

            else
            {
                // Zero velocity also falls here, so 0 gives -0.1, while 2 in the branch above
                // gives 2.1.
                float pushSpeed = transform.parent.rigidbody.velocity.x - 0.1f;

                dynamic player = other.GetComponent("Player");
                Vector3 trapVelocity = player.trapVelocity;
                trapVelocity.x = pushSpeed;
                player.trapVelocity = trapVelocity;
            }
        }
    }
}
