/*
 * Shows and hides hint elements already placed in the scene by toggling enabled instead of
 * creating copies. Entering as "Player" turns all seven on, and any collider leaving turns them
 * off. Start disables only message1, so the other elements depend on their scene state to start
 * hidden.
 */
using UnityEngine;

public class HintTextDisplayCNew : MonoBehaviour { 

	public GUIText message1;
	public GUIText message2;
	public GUIText message3;
	public GUITexture Controls1;
	public GUITexture Controls2;
	public GUITexture Controls3;
	GUIText Clone1;
	GUIText Clone2;
	GUIText Clone3;
	GUITexture Clone4;
	GUITexture Clone5;
	GUITexture Clone6;
	public GUITexture hintBackground;
	GUITexture hintClone;
	public Vector3 control1Pos;
	public Vector3 control2Pos;
	public Vector3 control3Pos;
	
	// Use this for initialization
	void Start () {
		message1.enabled = false;
	}
	
	void OnTriggerEnter (Collider hit) 
	{
	
		if (hit.gameObject.name == "Player")
		{	
			// All seven references must be assigned, because each is dereferenced without a null
			// check.
			message1.guiText.enabled = true;
			message2.guiText.enabled = true;
			message3.guiText.enabled = true;
			Controls1.guiTexture.enabled = true;
			Controls2.guiTexture.enabled = true;
			Controls3.guiTexture.enabled = true;
			hintBackground.guiTexture.enabled = true;
			
		}	
	}	
	
	 
	void OnTriggerExit () 
	{
			message1.guiText.enabled = false;
			message2.guiText.enabled = false;
			message3.guiText.enabled = false;
			Controls1.guiTexture.enabled = false;
			Controls2.guiTexture.enabled = false;
			Controls3.guiTexture.enabled = false;
			hintBackground.guiTexture.enabled = false;
			
	}
}
