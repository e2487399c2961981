/*
 * Treasure door that runs a short cutscene once BabyCandleLight.babyCandlesLit reaches 5. openDoor
 * locks player input through the Player component, turns on the door's child light and fades the
 * camera out. It then points the CameraAttributes target at the door, fades in, and plays the
 * opening animation and sound. Finally it fades back to the player and restores input. Half-second
 * waits between the fade messages make each target swap happen while the screen is faded.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OpenDoorTreasure : MonoBehaviour {

	public AudioClip DoorOpen;
	public AudioClip DoorClose;

	public string messageText1;
	public string messageText2;
	public string messageText3;
	public string messageText4;
	
	public GUIText message1;
	public GUIText message2;
	private GUIText Clone1;
	private GUIText Clone2;
	
	public GUITexture hintBackground;
	private GUITexture hintClone;
	
	private bool doorOpened = false;
	
	//player stuff
	private GameObject player;
	private dynamic playerScript;
	
	//camera varialbes
	private Camera MainCamera;
	private dynamic camMainScript;
	private float camSpeed;
	private float camSpeedTemp;
	
	//point light variables
	private Transform doorLight;
	
	public void Start () {
	
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		camMainScript = MainCamera.GetComponent("CameraAttributes");
		camSpeed = camMainScript.smoothTime;
		// This value becomes smoothTime when the cutscene ends.
		camSpeedTemp = 0.2f;
		
		doorLight = transform.FindChild("Door Light");
	}
	
	public void Update () {
		if (doorOpened == false && (BabyCandleLight.babyCandlesLit >= 5))
			StartCoroutine(openDoor());
	}
	
	public IEnumerator openDoor () {
		//disable player input
		playerScript.GameOver = true;
		playerScript.CanDamage = false;
		playerScript.CanJump = false;
		
		// Set before the first yield so that Update does not start a second openDoor on the next
		// frame while this one is waiting.
		doorOpened = true;
		doorLight.light.enabled = true;

		// Zero smoothing makes the camera jump to each new target during the fades instead of
		// gliding across.
		camMainScript.smoothTime = 0;
		camMainScript.SendMessage("fadeOut");
		
		yield return new WaitForSeconds(0.5f);
	
		camMainScript.target = transform;
		
		yield return new WaitForSeconds(0.5f);
		camMainScript.SendMessage("fadeIn");
	
		yield return new WaitForSeconds(0.75f);
		
		animation.Play("open_slowly_inwards");
		// The clip is played at the world origin rather than at the door.
		AudioSource.PlayClipAtPoint(DoorOpen, new Vector3(0,0,0), 0.3f);
		yield return new WaitForSeconds(2);
		
		camMainScript.SendMessage("fadeOut");
		yield return new WaitForSeconds(0.5f);
		
		camMainScript.target = player.transform;
		
		yield return new WaitForSeconds(0.5f);
		camMainScript.SendMessage("fadeIn");
		
		// After the cutscene smoothTime is camSpeedTemp (0.2), not the value saved in camSpeed.
		camMainScript.smoothTime = camSpeedTemp;

		//enable player input
		doorLight.light.enabled = false;
		playerScript.GameOver = false;
		playerScript.CanDamage = true;
		playerScript.CanJump = true;
		
			
	}
	
}
