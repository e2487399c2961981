/*
 * Door that opens once, playing in-open-slowly, when the Player enters its trigger and all three
 * torches report OpenChest. doorOpened keeps the animation from replaying on later entries. While
 * the torches are not all lit, each entry plays the locked clip twice at half volume, a quarter
 * second apart, to sound like a knock on a locked door.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OpenDoor : MonoBehaviour {

	public AudioClip doorLocked;
	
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
	
	private GameObject torch1;
	private GameObject torch2;
	private GameObject torch3;
	
	private TorchLightC torch1Script;
	private TorchLightC torch2Script;
	private TorchLightC torch3Script;
	
	public void Start () {
		torch1 = GameObject.Find ("torch1");
		torch2 = GameObject.Find ("torch2");
		torch3 = GameObject.Find ("torch3");
		
		// Requires objects named torch1, torch2 and torch3 each carrying a TorchLightC.
		torch1Script = (TorchLightC)torch1.GetComponent (typeof (TorchLightC));
		torch2Script = (TorchLightC)torch2.GetComponent (typeof (TorchLightC));
		torch3Script = (TorchLightC)torch3.GetComponent (typeof (TorchLightC));
	}
	
	public IEnumerator OnTriggerEnter (Collider hit) {
		if(hit.gameObject.name == "Player" && !doorOpened && 			torch1Script.OpenChest == true && torch2Script.OpenChest == true && 			torch3Script.OpenChest == true)
		{
			animation.Play("in-open-slowly");
			doorOpened = true;
		}
		
		else if(hit.gameObject.name == "Player" && !Clone1 && !doorOpened)
		{
			audio.PlayOneShot(doorLocked, 0.5f);
			// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, so this wait
			// delays the second knock without holding up the frame.
			yield return new WaitForSeconds (0.25f);
			audio.PlayOneShot(doorLocked, 0.5f);
		}
	}
	
	public void OnTriggerExit () {
		Destroy(Clone1);
		Destroy(Clone2);
		Destroy(hintClone);
	}
}
