/*
 * Draws the health fill bar, scaled to the screen from a 640x400 layout, on every GUI pass while
 * the game is not over, with its width set by current versus maximum health.
 */
using UnityEngine;

public class playerHealthBar : MonoBehaviour
{
	public Texture2D healthBar;
	public Rect box = new Rect(10, 10, 100, 17);
	private float originalWidth = 640.0f;
	private float originalHeight = 400.0f;
	private Vector3 scale;
	private GameObject player;
	private GameObject pauseMenu;
	private bool audioPlayed = false;
	private dynamic playerScript;
	private script_pauseMenu pauseMenuScript;

	void Start ()
	{	
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		pauseMenu = GameObject.Find("Game Manager");
		pauseMenuScript = (script_pauseMenu)pauseMenu.GetComponent("script_pauseMenu");
	}
	
	void OnGUI () 
	{
		// Depth 1 draws behind playerHUD's depth 0, so the health frame overlays this fill.
		GUI.depth = 1;
		
		if(playerScript.GameOver == false)
		{
			scale.x = Screen.width/originalWidth; // calculate hor scale
			scale.y = Screen.height/originalHeight; // calculate vert scale
			scale.z = 1;
			
			GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity,scale);
			// Width is box.width times healthCur over healthMax; for example, width 100 at 30 of
			// 60 health gives 50 units before screen scaling.
			GUI.DrawTexture(new Rect(267.5f, 13, (float)((box.width * playerScript.healthCur)/playerScript.healthMax), box.height), healthBar, ScaleMode.StretchToFill);
		}
	}
}
