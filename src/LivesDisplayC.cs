/*
 * Each frame reads PlayerLives from the Player on the same object and hides life icons by making
 * them clear: Life1 at two lives, Life2 at one. Icons are only cleared here, never shown again.
 */
using UnityEngine;

public class LivesDisplayC : MonoBehaviour {
	
	
	public GUITexture Life1;
	public GUITexture Life2;
	public GUITexture Life3;
 

	bool soundplayed = false;
	bool UIsoundplayed = false;
	
	int lives;
	
	void Update () 
	{

		lives = GetComponent<Player>().PlayerLives;
		
		if (lives == 2)
		{
			Life1.color = Color.clear;
		}
	
		if (lives == 1)
		{
			Life2.color = Color.clear;
		}
	}

}
