/*
 * Orbits this object around the z axis through distance's position at Speed*100 degrees per
 * second.
 */
using UnityEngine;
 
 [System.Serializable]
 public class MovingPlatform_Rotating : MonoBehaviour {
     public Transform distance;
     public float Speed;
 
     public void  FixedUpdate (){
     transform.RotateAround(distance.position, Vector3.forward, ((Speed*100) * Time.deltaTime));
     }
 }
