/*
 * Computer that shows a 3D hint with a keyboard or gamepad button icon while the Player stands in
 * its trigger. When Burn is pressed it spawns a copy of the assigned object beside itself. It
 * spawns two at most: the first 1.5 units left and the second 1.5 units right, each 1 unit back in
 * z. Each press also swaps the clock texture, plays audio and shakes the camera through
 * CameraShake. Leaving the trigger hides the hint and lets both the hint and the button work
 * again.
 */
using UnityEngine;

[System.Serializable]
public class LostComputer : MonoBehaviour {

	public GameObject @object;
	private GameObject objectClone;
	private int objectLimit = 0;
	
	public string messageText1;
	public string messageText2;
	public GUIText message1;
	public GUIText message2;
	private GUIText Clone1;
	private GUIText Clone2;
	
	public Texture keyboardButton;
	public Texture xboxButton;
	private GUITexture Clone3;
	private GUITexture Clone4;
	
	private Transform hint;
	public Vector3 hintPos;
	public Vector3 hintSize;
	public GUITexture hintBackground;
	private GUITexture hintClone;
	
	public Texture clock1Texture;
	public Texture clock0Texture;

	private GameObject player;
	private GameObject clock;
	
	private Camera MainCamera;

	private bool audioPlayed = false;
	private bool messageDisplayed = false;
	private bool buttonPressed = false;
	
	// Use this for initialization
	public void Start () {
	
		player = GameObject.Find("Player");
		clock = GameObject.Find("Lost Clock");

		hint = transform.FindChild("Hint 3D");
		hint.renderer.enabled = false;
	
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
	}
	
	public void OnTriggerStay (Collider hit) {
		
		//show hint
		if(hit.gameObject.name == "Player" && !Clone1 && !messageDisplayed && objectLimit < 2)
		{
			// Shown once per visit, and OnTriggerExit clears messageDisplayed so the hint can
			// appear again on the next visit.
			messageDisplayed = true;
			hint.renderer.enabled = true;
			
			//adds the icon that needs to press to activate
			if(((dynamic)hit.GetComponent("Player")).keyboardInput == true)
				hint.renderer.material.mainTexture = keyboardButton;
			if(((dynamic)hit.GetComponent("Player")).keyboardInput == false)
				hint.renderer.material.mainTexture = xboxButton;
		}
		
		// buttonPressed allows one spawn per visit even if Burn is held across frames, and
		// objectLimit caps all spawns at two across visits.
		if(hit.gameObject.name == "Player" && Input.GetButton("Burn") && !buttonPressed && objectLimit < 2)
		{
			hint.renderer.enabled = false;
			
			// objectLimit is 0 or 1 here, so exactly one of these two branches runs per press.
			if(objectLimit == 0)
			{
				clock.renderer.material.mainTexture = clock1Texture;
				Instantiate(@object, new Vector3 (transform.position.x - 1.5f, transform.position.y, transform.position.z - 1) , transform.rotation);
			}
			if(objectLimit == 1)
			{
				clock.renderer.material.mainTexture = clock0Texture;
				Instantiate(@object, new Vector3 (transform.position.x +1.5f, transform.position.y, transform.position.z - 1) , transform.rotation);
			}
			
			// Once this reaches 2, neither the hint block nor this block runs again.
			objectLimit++;
			
			//Plays Music 
			audio.Play();
			
			//Camera Shake
			((dynamic)MainCamera.GetComponent("CameraShake")).Shake();
				
			Destroy(Clone1);
			Destroy(Clone2);
			Destroy(Clone3);
			Destroy(Clone4);
			
			buttonPressed = true;
			
			if (audioPlayed == false)
				audioPlayed = true;
				
			audioPlayed = false;
			
		}
	}
	
	public void OnTriggerExit () {
		Destroy(Clone1);
		Destroy(Clone2);
		Destroy(Clone3);
		Destroy(Clone4);
		
		hint.renderer.enabled = false;
		
		// Clearing these lets the next visit show the hint and accept another press while
		// objectLimit is below 2.
		messageDisplayed = false;
		buttonPressed = false;
	}
}
