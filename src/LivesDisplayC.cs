using UnityEngine;

public class LivesDisplayC : MonoBehaviour {
	
	
	public GUITexture Life1;
	public GUITexture Life2;
	public GUITexture Life3;
 

	bool soundplayed = false;
	bool UIsoundplayed = false;
	
	int livestemp;
	
	void Update () 
	{

		// Reads lives every frame from the Player on this same object.
		livestemp = ((Player) GetComponent<Player>()).PlayerLives;
		
		// Icons are only cleared here and never restored.
		if (livestemp == 2)
		{
			Life1.color = Color.clear;
		}
	
		if (livestemp == 1)
		{
			Life2.color = Color.clear;
		}
	}

}
