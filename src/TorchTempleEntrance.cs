/*
 * A trigger zone that moves the player to templePosition. While the player stands inside, it shows
 * a button prompt textured for keyboard or gamepad. On an object named Cave Entrance with
 * releaseBats set, it also plays a bat sound and particle burst once. Pushing up at an entrance,
 * or down at an exit, starts a sequence that freezes the player, fades out, teleports, then fades
 * back in. Leaving the trigger hides the prompt and re-arms the bats.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TorchTempleEntrance : MonoBehaviour{
public Transform templePosition;
public string messageText1;
public string messageText2;
public GUIText message1;
public GUIText message2;

public Texture keyboardButton;
public Texture xboxButton;

private GUIText Clone1;
private GUIText Clone2;
private GUITexture Clone3;
private GUITexture Clone4;

public GUITexture hintBackground;
public bool entrance = true;


private bool moveInProgress;
private GUITexture hintClone;

private Camera MainCamera;
private float camSpeed;
private float camSpeedTemp;

private Transform bats;
private bool batsReleased=false;
public AudioClip batSound;

public bool releaseBats;

private Player playerScript;
private CameraAttributes camScript;

void Start(){

	moveInProgress = false;
	MainCamera = GameObject.FindWithTag("MainCamera").camera;
	GameObject player =  GameObject.Find ("Player");
	playerScript = player.GetComponent<Player>();
	camScript = MainCamera.GetComponent<CameraAttributes>();
	camSpeed = camScript.smoothTime;
	// Once a transition ends, smoothTime is set back to this value, not to camSpeed.
	camSpeedTemp = 0.2f;
	
	transform.renderer.enabled = false;
	
	if(transform.name == "Cave Entrance")
		bats = transform.FindChild ("Bats");
	
}



/// <summary>
/// Unity calls this every physics step while a collider stays inside, starting a new coroutine each
/// time, so flags rather than the call itself decide what happens.
/// </summary>
IEnumerator OnTriggerStay(Collider hit){

	
	if (hit.gameObject.name == "Player" && Clone1 == null)
	{

		transform.renderer.enabled = true;
		
		if( transform.name == "Cave Entrance" && !batsReleased && releaseBats == true)
		{
			// This is set before yielding, so the calls started in the following steps skip the
			// bats until OnTriggerExit clears it.
			batsReleased =true;
			audio.PlayOneShot(batSound);
			bats.particleSystem.Play();
			// This wait also delays the prompt texture and the move checks of this call by 1.5
			// seconds.
			yield return new WaitForSeconds (1.5f);
			bats.particleSystem.Stop();
		}
		
			if (playerScript.keyboardInput == true)
				renderer.material.mainTexture = keyboardButton;
			
			else if(playerScript.keyboardInput == false)
				renderer.material.mainTexture = xboxButton;

	}
    

	// An entrance uses a vertical axis above 0.8 or "Move Up"; an exit uses the opposite pair.
	if (entrance == true && hit.gameObject.name == "Player")
	{
		if(Input.GetAxis("Vertical") > 0.8f || Input.GetButton("Move Up"))

			if(!moveInProgress )
		{
			// This is raised before any yield, so overlapping calls see it and skip, and only one
			// transition runs at a time.
			moveInProgress = true;
			
			playerScript.GameOver=true;	
			playerScript.CanDamage = false;
			camScript.smoothTime = 0;	
			MainCamera.SendMessage("fadeOut");
			// The player moves after this first half second, and the fade-in comes after a second
			// one, one second in total.
			yield return new WaitForSeconds (0.5f);

			
			Destroy (Clone1);		
			Destroy (Clone2);
			Destroy (Clone3);		
			Destroy (Clone4);	
			Destroy (hintClone);
				
				
				
			hit.transform.position = templePosition.transform.position;
			yield return new WaitForSeconds (0.5f);
			MainCamera.SendMessage("fadeIn");
			camScript.smoothTime = camSpeedTemp;	
			playerScript.GameOver=false;
			playerScript.CanDamage = true;
			moveInProgress = false;
			
		}
		
	}
	
	if (entrance == false && hit.gameObject.name == "Player")
	{
		// The exit repeats the entrance sequence, but pushing down past -0.8 or pressing Move Down
		// starts it.
		if(Input.GetAxis("Vertical") < -0.8f || Input.GetButton("Move Down"))
		
			if(!moveInProgress )
		{
			moveInProgress = true;

			
			playerScript.GameOver=true;	
			playerScript.CanDamage = false;
			camScript.smoothTime = 0;	
			MainCamera.SendMessage("fadeOut");
			yield return new WaitForSeconds (0.5f);
			
			Destroy (Clone1);		
			Destroy (Clone2);
			Destroy (Clone3);		
			Destroy (Clone4);	
			Destroy (hintClone);

			hit.transform.position = templePosition.transform.position;
			yield return new WaitForSeconds (0.5f);
			MainCamera.SendMessage("fadeIn");
			camScript.smoothTime = camSpeedTemp;	
			playerScript.GameOver=false;
			playerScript.CanDamage = true;
			moveInProgress = false;
			
		}
					
	
		
	}
	
	
	
}
	



void OnTriggerExit () {
	
	// Clearing this lets the bats play again the next time the player comes in.
	if (transform.name == "Cave Entrance")
		batsReleased = false;
	
	
	
	transform.renderer.enabled = false;
	Destroy (Clone1);		
	Destroy (Clone2) ;
	Destroy (Clone3);		
	Destroy (Clone4) ;
	Destroy (hintClone);

}
}
