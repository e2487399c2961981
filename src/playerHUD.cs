/*
 * Draws the player's heads-up display on every GUI pass while the game is not over. It shows the
 * fireball and glass counters and icons, shows the controller or keyboard button prompts, switches
 * the health skin and warning sound at 15 health, and draws the health frame and map icon in a
 * 640x400 layout scaled to the screen. Start must run first: it finds the scene objects and
 * creates the hidden prompt clones that OnGUI only toggles. On game over everything is hidden and
 * the fireball flag is cleared so the idle animation can be queued again.
 */
using UnityEngine;

public class playerHUD : MonoBehaviour
{
	public GUISkin healthBarSkinHigh;
	public GUISkin healthBarSkinLow;
	public AudioSource lowHealthAudio;
	public Texture2D healthFrame;
	public Texture2D mapIcon;
	public GameObject fireballXboxButton;
	public GameObject fireballPCButton;
	public GameObject mapXboxButton;
	public GameObject mapPCButton;
	
	private GUIText fireballCounter;
	private GUIText shardCounter;
	private GUITexture shardIcon;
	private bool frameDrawn = false;
	private GameObject healthFrameClone;
	private GameObject mapIconClone;
	private GUITexture fireballIcon;
	private GUITexture healthBarBackground;
	private GameObject fireballXboxButtonClone;
	private GameObject fireballPCButtonClone;
	private GameObject mapXboxButtonClone;
	private GameObject mapPCButtonClone;
	/// <summary>
	/// Size the GUI layout is authored in; OnGUI divides the screen size by these to get the scale.
	/// </summary>
	private float originalWidth = 640.0f;
	private float originalHeight = 400.0f;
	private Vector3 scale;
	private GameObject player;
	private GameObject pauseMenu;
	private bool audioPlayed = false;
	/// <summary>
	/// Declared dynamic, so members such as GameOver, shootFuel and healthCur are looked up at
	/// runtime, and a missing member fails only when it is read.
	/// </summary>
	private dynamic playerScript;
	private script_pauseMenu pauseMenuScript;
	private GUIText glassText;
	private bool fireballUIAnimationPlayed = false;
	private bool fireballStartUIAnimationPlayed = false;

	void Start ()
	{	
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		pauseMenu = GameObject.Find("Game Manager");
		pauseMenuScript = (script_pauseMenu)pauseMenu.GetComponent("script_pauseMenu");
		fireballCounter = GameObject.Find("GUI Text - Fireball Counter").guiText;
		shardCounter = GameObject.Find("GUI Text - Glass Collected").guiText;
		glassText = GameObject.Find("GUI Text - Glass (/25)").guiText;
		
		fireballIcon = GameObject.Find("Fireball Icon").guiTexture;
		shardIcon = GameObject.Find("Glass Collected").guiTexture;
		healthBarBackground = GameObject.Find("Health Frame Background").guiTexture;
		
		// Each prompt is created once with a fixed position and scale and starts hidden; OnGUI
		// later only switches it on or off.
		fireballXboxButtonClone = (GameObject)Instantiate(fireballXboxButton, new Vector3(0.384f, 0.92f, -1) , Quaternion.identity);
		fireballXboxButtonClone.gameObject.transform.localScale = new Vector3(0.03f, 0.06f, 1);
		fireballXboxButtonClone.SetActive(false);
		fireballPCButtonClone = (GameObject)Instantiate(fireballPCButton, new Vector3(0.384f, 0.92f, -1) , Quaternion.identity);
		fireballPCButtonClone.gameObject.transform.localScale = new Vector3(0.03f, 0.06f, 1);
		fireballPCButtonClone.SetActive(false);
		mapXboxButtonClone = (GameObject)Instantiate(mapXboxButton, new Vector3(0.9f, 0.87f, -1) , Quaternion.identity);
		mapXboxButtonClone.gameObject.transform.localScale = new Vector3(0.04f, 0.08f, 1);
		mapXboxButtonClone.SetActive(false);
		mapPCButtonClone = (GameObject)Instantiate(mapPCButton, new Vector3(0.9f, 0.87f, -1) , Quaternion.identity);
		mapPCButtonClone.gameObject.transform.localScale = new Vector3(0.03f, 0.06f, 1);
		mapPCButtonClone.SetActive(false);
	}
	
	void OnGUI () 
	{
		GUI.depth = 0;
		
		if(playerScript.GameOver == false)
		{
			// Example: at 1280x800 the scale is (2, 2, 1), so the frame rect at x 205.5 lands at
			// 411 pixels.
			scale.x = Screen.width/originalWidth; // calculate hor scale
			scale.y = Screen.height/originalHeight; // calculate vert scale
			scale.z = 1;
			
			fireballCounter.guiText.text = playerScript.shootFuel.ToString();
				
			// These are switched back on each pass because the game-over branch switches them off.
			if(!fireballCounter.active)
				fireballCounter.active = true;
			if(!healthBarBackground.active)
				healthBarBackground.active = true;
			if(!fireballIcon.active)
				fireballIcon.active = true;
			if(!shardCounter.active)
				shardCounter.active = true;
			if(!shardIcon.active)
				shardIcon.active = true;
			if(!glassText.active)
				glassText.active = true;
				
			// Exactly one of the two map prompts stays visible, chosen by the player's input mode.
			if(playerScript.keyboardInput == false)
			{
				mapXboxButtonClone.SetActive(true);
				mapPCButtonClone.SetActive(false);
			}
			else
			{
				mapPCButtonClone.SetActive(true);
				mapXboxButtonClone.SetActive(false);
			}
			
			// fireballUIAnimationPlayed makes this block run once per game-over cycle.
			// fireballStartUIAnimationPlayed is never cleared, so the intro animation plays only
			// on the first pickup, while later passes only queue the idle animation.
			if(playerScript.candleFire == true && fireballUIAnimationPlayed == false)
			{
				if(fireballStartUIAnimationPlayed == false)
				fireballIcon.animation.Play("UI Fireball Animation");
				fireballStartUIAnimationPlayed = true;
				fireballUIAnimationPlayed = true;
				if(fireballUIAnimationPlayed == true)
					fireballIcon.animation.PlayQueued("UI Fireball Idle Animation");
				if(playerScript.keyboardInput == false)
				{
					fireballXboxButtonClone.SetActive(true);
					fireballPCButtonClone.SetActive(false);
				}
				else
				{
					fireballPCButtonClone.SetActive(true);
					fireballXboxButtonClone.SetActive(false);
				}
			}
			
			// Health above 15 uses the high skin and silences the warning; exactly 15 already
			// counts as low.
			if (playerScript.healthCur > 15)
			{
				GUI.skin = healthBarSkinHigh;
				audioPlayed = false;
				lowHealthAudio.Stop();
			}
			
			else if (playerScript.healthCur <= 15)
			{
				GUI.skin = healthBarSkinLow;
				// audioPlayed stops the warning from restarting on every GUI pass. Death or pause
				// stops it and clears the flag, so it starts again once play resumes at low
				// health.
				if(audioPlayed == false && playerScript.bIsDead == false && !pauseMenuScript.paused)
				{
					audioPlayed = true;
					lowHealthAudio.Play();
				}
				else if(playerScript.bIsDead == true || pauseMenuScript.paused == true)
				{
					lowHealthAudio.Stop();
					audioPlayed = false;
				}
			}
			
			// The matrix affects only the draws that follow, so both textures below are placed in
			// 640x400 units.
			GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity,scale);
			
			GUI.DrawTexture(new Rect(205.5f, 8, 212, 32), healthFrame);
			GUI.DrawTexture(new Rect(575, 8, 42, 42), mapIcon);
		}
		
		else
		{
			// On game over all HUD elements and prompts are hidden.
			fireballCounter.active = false;
			glassText.active = false;
			fireballIcon.active = false;
			healthBarBackground.active = false;
			shardIcon.active = false;
			shardCounter.active = false;
			fireballXboxButtonClone.SetActive(false);
			fireballPCButtonClone.SetActive(false);
			fireballUIAnimationPlayed = false;
			mapXboxButtonClone.SetActive(false);
			mapPCButtonClone.SetActive(false);
		}
	}
}
