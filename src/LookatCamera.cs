/*
 * Turns this object every frame to face the position of the camera tagged MainCamera.
 */
using UnityEngine;

[System.Serializable]
public class LookatCamera : MonoBehaviour {

    private Camera MainCamera;
    
	public void  Start (){
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
	}
	
	public void  Update (){
    transform.LookAt(MainCamera.transform.position);
  }
}
