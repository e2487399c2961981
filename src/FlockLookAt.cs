/*
 * Each frame, after movement updates, turns this object to face the flock center. It reads the
 * center from the BoidController component and offsets it by the controller's position.
 */
using UnityEngine;


[System.Serializable]
public class FlockLookAt : MonoBehaviour
{

    public Transform boidController;

    public virtual void LateUpdate()
    {
        if (boidController)
        {
            Vector3 flockCenter = (Vector3)UnityScript.Lang.UnityRuntimeServices.GetProperty(boidController.GetComponent("BoidController"), "flockCenter");
            transform.LookAt(flockCenter + boidController.transform.position);
        }
    }
}
