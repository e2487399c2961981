/*
 * When "Player" enters, this stops the assigned particle system, plays its sound once, and spawns
 * four text copies. It also spawns one control prefab chosen by input mode and an optional
 * background with a configurable position and size. Leaving destroys the spawned GameObjects. The
 * Clone1 == null check stops repeat spawning while a hint is shown. Start finds the player by
 * name, so an object named "Player" must exist when it runs.
 */
using UnityEngine;

public class HintTextDisplayC : MonoBehaviour {
	public string messageText1;
	string messageText1_1;
	public string messageText2;
	public string messageText3;
	GameObject player;
	Player playerScript;
	public Vector3 hintBackgroundPos = new Vector3 (0.5f, 0.195f, -1); 
	public Vector3 hintBackgroundSize;
	public ParticleSystem PS; 
	public GUIText message1;
	public GUIText message2;
	public GUIText message3;
	GUIText Clone1;
	GUIText Clone1_1;
	GUIText Clone2;
	GUIText Clone3;
	public GUIText message1_1; 
	public GameObject Controls1;
	public GameObject Controls2;
	GameObject Clone4;
	GameObject Clone5;
	public GUITexture hintBackground;
	GUITexture hintClone;
	bool audioPlayed = false;
	public Vector3 control1Pos;
	public Vector3 control2Pos;
	
	void Start () 
	{
		player = GameObject.Find("Player");
		playerScript = player.GetComponent<Player>();
		
		// This is a snapshot of messageText1 at Start, so Clone1_1 shows the same first-line text
		// as Clone1.
		messageText1_1 = messageText1;

	}
	
	void OnTriggerEnter (Collider hit) 
	{
	
		if (hit.gameObject.name == "Player" && Clone1 == null)
		{	
			
			// PS must be assigned, because it is stopped without a check.
			PS.Stop();
			  
			
					if (!audioPlayed)
					{
					audio.Play();
					audioPlayed = true;
					}
					
		
			
		
			Clone1 = Instantiate(message1) as GUIText;   
	  		Clone1.text = messageText1;	
			
			Clone2 = Instantiate(message2) as GUIText;   
	  		Clone2.text = messageText2;
			
			Clone3 = Instantiate(message3) as GUIText;   
	  		Clone3.text = messageText3;
			
			Clone1_1 = Instantiate(message1_1) as GUIText;  
			Clone1_1.text = messageText1_1;
			
			// Input mode comes from the player cached in Start, not from the entering collider.
			if (Controls1 != null && playerScript.keyboardInput == false)
			{
				Clone4 = Instantiate(Controls1, new Vector3(control1Pos.x, control1Pos.y,control1Pos.z), Quaternion.identity) as  GameObject;				
			}
			if (Controls2 != null && playerScript.keyboardInput == true)
			{
				Clone5 = Instantiate(Controls2, new Vector3(control2Pos.x,control2Pos.y,control2Pos.z), Quaternion.identity) as  GameObject;				
			}
			
			if (hintBackground != null)
			{
				hintClone = Instantiate(hintBackground, new Vector3 (hintBackgroundPos.x, hintBackgroundPos.y, hintBackgroundPos.z), Quaternion.identity) as GUITexture;               
	  			hintClone.transform.localScale = new Vector3 (hintBackgroundSize.x, hintBackgroundSize.y, hintBackgroundSize.z);
			}
		}	
	}	
	
	 
	/// <summary>
	/// There is no collider parameter, so any collider leaving clears the hint.
	/// </summary>
	void OnTriggerExit () 
	{
		// The implicit bool test is false for unassigned or destroyed objects. Destroying the
		// whole GameObject makes Clone1 compare null, so the next entry can spawn again.
		if (Clone1) Destroy(Clone1.gameObject);
		if (Clone1_1) Destroy(Clone1_1.gameObject);
		if (Clone2) Destroy(Clone2.gameObject);
		if (Clone3) Destroy(Clone3.gameObject);
		Destroy(Clone4);
		Destroy(Clone5);
		if (hintClone) Destroy(hintClone.gameObject);

	}
}
