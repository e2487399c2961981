/*
 * Opens the chest once when the player enters while all three torches report OpenChest. It spawns
 * two messages, plays the open animation and sound, then blinks the map icon. MapFound is static,
 * so every chest instance shares it, and each instance's Start resets it to false. Torches are
 * looked up by name, so scene objects named torch1 to torch3 with TorchLightC must exist.
 */
using UnityEngine;
using System.Collections;

public class ChestOpenCloseC : MonoBehaviour {
	/// <summary>
	/// This only yields a WaitForSeconds; callers yield StartCoroutine(Wait(...)) to pause their
	/// own coroutine.
	/// </summary>
	private IEnumerator Wait(float seconds)
	{
		yield return new WaitForSeconds(seconds);
	}
	public AudioClip ChestOpen;
	public AudioClip ChestClose;
	public AudioClip MapUI;
	public GameObject MyTorch1;
	public GameObject MyTorch2;
	public GameObject MyTorch3;
	TorchLightC torch1Script;
	TorchLightC torch2Script;
	TorchLightC torch3Script;
	public ParticleSystem OpenParticle;
	static bool MapFound = false;
	
	public GUITexture MapTexture;
	public GUIText MapMessage1;
	public GUIText MapMessage2;
	GUIText Clone1;
	GUIText Clone2;
	bool torchLit1;
	bool torchLit2;
	bool torchLit3;
	
	void Start () {
	
	MapFound = false;
	// The torches are found once here; the trigger reads whether they are lit when the player enters.
	torch1Script = GameObject.Find("torch1").GetComponent<TorchLightC>();
	
	torch2Script = GameObject.Find("torch2").GetComponent<TorchLightC>();
	
	torch3Script = GameObject.Find("torch3").GetComponent<TorchLightC>();
	}
	
	/// <summary>
	/// Returning IEnumerator makes Unity run this trigger as a coroutine, which lets the blink
	/// sequence pause between steps.
	/// </summary>
	IEnumerator OnTriggerEnter (Collider hit) 
	{
	
		if (hit.gameObject.name == "Player" && MapFound == false && torch1Script.OpenChest == true && torch2Script.OpenChest == true && torch3Script.OpenChest == true)
		{	
			MapFound = true;
			Clone1 = Instantiate(MapMessage1) as GUIText;   
	  		Clone2 = Instantiate(MapMessage2) as GUIText;   
			
			animation.Play("open");
			audio.PlayOneShot(ChestOpen);
		
			
			MapTexture.color = Color.grey;        
		audio.PlayOneShot(MapUI);
		       
		// Timeline: grey at 0 s, clear at 0.75, grey at 1.5, clear at 2.25, grey at 3.0 where it
		// stays. A UI sound plays at each grey.
		yield return StartCoroutine(Wait(0.75f));
			       
		MapTexture.color = Color.clear;   
		       
		yield return StartCoroutine(Wait(0.75f));
		       
		MapTexture.color = Color.grey;         
		audio.PlayOneShot(MapUI);
		       
		yield return StartCoroutine(Wait(0.75f));
		        
		MapTexture.color = Color.clear;
		       
		yield return StartCoroutine(Wait(0.75f));
		       
		MapTexture.color = Color.grey;         
		audio.PlayOneShot(MapUI);
		      
		}		
	}
	
	/// <summary>
	/// There is no collider parameter, so any collider leaving the trigger removes the messages.
	/// </summary>
	void OnTriggerExit () 
	{
		Destroy(Clone1);
		Destroy(Clone2);
	}

}
