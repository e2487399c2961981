/*
 * When the object named "Player" enters, this spawns copies of two text prefabs filled with the
 * configured strings, one control image chosen by the player's input mode, and an optional
 * background. Leaving the trigger destroys these copies. The Clone1 == null check keeps a second
 * set from spawning while one is shown. The sound plays only on the first entry while this
 * component exists.
 */
using UnityEngine;

public class BalloonHintC : MonoBehaviour {
	
	public string messageText1;
	public string messageText2;
	public GUIText message1;
	public GUIText message2;
	public GUITexture Controls1;
	public GUITexture Controls2;
	GUIText Clone1;
	GUIText Clone2;
	GUITexture Clone4;
	GUITexture Clone5;
	public GUITexture hintBackground;
	GUITexture hintClone;
	bool audioPlayed = false;
	public Vector3 control1Pos;
	public Vector3 control2Pos;
		
	
	void OnTriggerEnter (Collider hit) 
	{
	
		if (hit.gameObject.name == "Player" && Clone1 == null)
		{	
			
				if (!audioPlayed)
				{
				audio.Play();
				audioPlayed = true;
				}
					
			Clone1 = Instantiate(message1) as GUIText;   
	  		Clone1.text = messageText1;	
			
			Clone2 = Instantiate(message2) as GUIText;   
	  		Clone2.text = messageText2;
			
			// Controls1 is shown for non-keyboard input and Controls2 for keyboard input. Both
			// checks read the Player component on the entering collider.
			if (Controls1 != null && hit.GetComponent<Player>().keyboardInput == false)
			{
				Clone4 = Instantiate(Controls1, new Vector3(control1Pos.x, control1Pos.y, control1Pos.z), Quaternion.identity) as  GUITexture;				
			}
			
			if (Controls2 != null && hit.GetComponent<Player>().keyboardInput == true)
			{
				Clone5 = Instantiate(Controls2, new Vector3(control2Pos.x,control2Pos.y,control2Pos.z), Quaternion.identity) as  GUITexture;				
			}
			
			if (hintBackground != null)
			{
				// GUITexture positions are in normalized screen space, so this centres the
				// background horizontally near the bottom. The scale sets its size relative to the
				// screen.
				hintClone = Instantiate(hintBackground, new Vector3 (0.5f, 0.2f, 0.0f), Quaternion.identity) as GUITexture;               
	  			hintClone.transform.localScale = new Vector3 (0.35f, 0.15f, 1.0f);
			}
		}	
	}	
	
	void OnTriggerExit (Collider hit) 
	{
		if (hit.gameObject.name == "Player")
		{
			// Destroyed Unity objects compare equal to null, so after this Clone1 == null holds
			// and the next entry can spawn the hint again.
			Destroy(Clone1);
			Destroy(Clone2);
			Destroy(Clone4);
			Destroy(Clone5);
			Destroy(hintClone);
		}
	}
	
}
