/*
 * Sets the platform's rigidbody velocity to Speed every frame; the 2D value widens to 3D with z at
 * zero.
 */
using UnityEngine;
 
 [System.Serializable]
 public class MovePlatNEW : MonoBehaviour {
 
     public Transform Platform;
     public Vector2 Speed;
     public float Pause;
 
     public void Update ()
     {
         Platform.transform.rigidbody.velocity = Speed; 
     }
 }
