/*
 * When one of four named barrel objects enters this trigger, its rigidbody's x velocity is set to
 * riverSpeed, and y and z stay as they were.
 */
using UnityEngine;

[System.Serializable]
public class RiverVelocity : MonoBehaviour
{
    public float riverSpeed;

    public void OnTriggerEnter(Collider other) // creates a trigger zone on the river trap
    {
        if (other.name == "Barrel River(Clone)" || other.name == "Barrel River" || other.name == "Barrel River Explode(Clone)" || other.name == "Barrel River Explode CREDITS")
        {
            Vector3 barrelVelocity = other.transform.rigidbody.velocity;
            barrelVelocity.x = riverSpeed;
            other.transform.rigidbody.velocity = barrelVelocity;
        }
    }
}
