/*
 * Runs an in-game pause menu and an ambient brightness setting. Each frame, Update applies the
 * stored brightness to the scene's ambient light and then calls HandleInput. Pausing builds the
 * menu text and backgrounds through CreateObjects and freezes time. Leaving the menu goes through
 * CleanupObjects, which destroys those objects and restores time. While paused, HandleInput moves
 * a wrapping selection, steps brightness and passes confirms to ConfirmSelection, while OnGUI
 * draws a slider that saves brightness to PlayerPrefs.
 */
using UnityEngine;

public class script_pauseMenu : MonoBehaviour {

public Color Yellowcolor;
public Color Whitecolor;
public Color Graycolor;
public Color Redcolor;
	
public string[] menuDescriptions;

public GameObject[] menuOptions;

public GameObject guiTextObject;

public int currentMenuSelection = 0;

public AudioClip changeSelectionSFX;
public AudioClip confirmSelectionSFX;

float currentDisplayTimer;
float maxDisplayTimer;
	
GameObject guiTextClone;
GameObject menuTitleClone;
GameObject livesUsedClone;
GameObject livesUsedDisplayClone;
GameObject brightDisplay;
Vector3 [] helpMenuItemPositions;

float helpMenuXOffset;
float helpMenuYOffset;

public GUITexture backgroundTextureObject;

GUITexture backgroundTextureObjectClone;
GUITexture backgroundTextureObjectClone2;

float xPos = 0.5f;
float yPos = 0.65f;
float xOffset = 0;
float yOffset = 0.05f;

float xScale = 0.04f;
float yScale = 0.05f;
float zScale = 1.0f;

float selectedScale = 1.0f;

/// <summary>
/// Gates menu navigation: input is read only once this reaches zero or below, and each action
/// resets it (0.15 after moving or confirming, 0.02 after a brightness step).
/// </summary>
float inputDelay = 0.05f;
/// <summary>
/// Subtracted from inputDelay on each frame that navigation is blocked, so delays count frames:
/// with 0.01 here, a 0.15 delay blocks about 15 frames.
/// </summary>
public float inputTimer;
int numberOfOptions = 0;
int previousSelection;

public bool paused=false;
/// <summary>
/// Copied from the end-game menu's gameOver flag in Start; while true, the Pause button is ignored.
/// </summary>
public bool levelComplete;
float brightness;

public float brightnesshighest = 100; // Highest brightness setting

Color32 ambientColor;

float originalWidth = 640.0f;  // define here the original resolution
float originalHeight = 400.0f; // you can also get this values fron Screen.
                			   // I'm using  fixed values because I takes
                			   // the GUI from a 640x400 window

Vector3 scale;

GameObject gameOverScript;

float curVolume = 0f;

GameObject playerScript;

public GUISkin skin;
	
	public virtual void Start () {	
		// Requires an object named "Candle End Game" carrying script_endGameMenu, since a null
		// Find result makes the next line throw.
		gameOverScript = GameObject.Find ("Candle End Game");
		levelComplete = ((script_endGameMenu)gameOverScript.GetComponent ("script_endGameMenu")).gameOver;
		playerScript = GameObject.Find("Player");	
		curVolume = AudioListener.volume;
		audio.Play ();
		// Fallback before any saved value: 50 with the default maximum of 100, replaced by the
		// PlayerPrefs "brightness" value when one exists.
		brightness = brightnesshighest / 2;
	} 
	
	public virtual void Update () {
		// All three channels use brightness on a 0–255 scale, so 50 gives about 0.196 grey; the
		// saved value read just after applies next frame.
		ambientColor = new Color(brightness/255f, brightness/255f, brightness/255f, 1f);															
        RenderSettings.ambientLight = ambientColor;															
		brightness = PlayerPrefs.GetFloat("brightness", brightness);

		HandleInput();

		// Time is unfrozen first because a paused game has timeScale at 0, and that value carries
		// into the loaded scene.
		if (Input.GetKeyDown (KeyCode.F12)) {
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}
	
	public virtual void CreateObjects () {
		//creating our guiTextClone;
		if (guiTextObject) {	
			// guiTextObject is a template whose clone in turn serves as the template for every
			// text object below.
			guiTextClone = (GameObject) Instantiate(guiTextObject);	
		}
		//initializing and positioning our guiTextObjects
		
		if (guiTextClone) {	
				//title
			menuTitleClone = (GameObject) Instantiate(guiTextClone, Vector3.zero, Quaternion.identity);
			menuTitleClone.gameObject.name = "GUITextObject(Clone): menuTitleClone";
			menuTitleClone.transform.position = new Vector3(0.50f, 0.74f, 1.0f);
			menuTitleClone.guiText.text = "Candle Resting";
			menuTitleClone.transform.localScale = new Vector3((0.05f), (0.07f), 1.0f);
			menuTitleClone.guiText.color = Yellowcolor;
			menuTitleClone.SetActive(true);
	
				//candle deaths
			livesUsedClone = (GameObject) Instantiate(guiTextClone, Vector3.zero, Quaternion.identity);
			livesUsedClone.gameObject.name = "GUITextObject(Clone): livesUsedClone";
			livesUsedClone.transform.position = new Vector3(0.50f, 0.35f, 1.0f);
			livesUsedClone.guiText.text = "Deaths"; 
			livesUsedClone.transform.localScale = new Vector3((0.025f), (0.04f), 1.0f);
			livesUsedClone.guiText.color = Redcolor;
			livesUsedClone.SetActive(true);
					
				//candle deaths display
			livesUsedDisplayClone = (GameObject) Instantiate(guiTextClone, Vector3.zero, Quaternion.identity);
			livesUsedDisplayClone.gameObject.name = "GUITextObject(Clone): livesUsedDisplayClone";
			livesUsedDisplayClone.transform.position = new Vector3(0.50f, 0.315f, 1.0f);
			// PlayerLives is read once, at the moment of pausing.
			livesUsedDisplayClone.guiText.text = ""+((Player)playerScript.GetComponent("Player")).PlayerLives;
			livesUsedDisplayClone.transform.localScale = new Vector3((0.025f), (0.04f), 1.0f);
			livesUsedDisplayClone.guiText.color = Whitecolor;
			livesUsedDisplayClone.SetActive(true);
		}
	
	    // Create Two Background Textures
		backgroundTextureObjectClone = (GUITexture) Instantiate(backgroundTextureObject);
		backgroundTextureObjectClone.transform.position = new Vector3(0.50f, 0.55f, 0.5f);
		backgroundTextureObjectClone.transform.localScale = new Vector3(0.38f, 0.41f, 1.0f); 

		backgroundTextureObjectClone2 = (GUITexture) Instantiate(backgroundTextureObject);
		backgroundTextureObjectClone2.transform.position = new Vector3(0.50f, 0.33f, 0.5f);
		backgroundTextureObjectClone2.transform.localScale = new Vector3(0.09f, 0.07f, 21.0f); 

		// Menu Object Count
		numberOfOptions = menuDescriptions.Length;
		
		// Starting at the last index makes the first paused HandleInput pass see a change and
		// highlight option 0; with three options this is 2.
		previousSelection = numberOfOptions - 1;
		
		menuOptions = new GameObject[numberOfOptions];
		
		// Options stack downward from yPos: with 0.65 and offset 0.05, three options sit at 0.65,
		// 0.60 and 0.55, leaving yPos at 0.50.
		for (int i = 0; i < numberOfOptions; i++) {
			menuOptions[i] = (GameObject) Instantiate(guiTextClone); // Instantiate GUITextClone
			menuOptions[i].gameObject.name = "GUITextObject(Clone): " + menuDescriptions[i]; // Set Name of Menu Option
			menuOptions[i].transform.position = new Vector3(xPos, yPos, 2.0f); // Set Location of Menu Option
			menuOptions[i].transform.localScale = new Vector3(xScale, yScale, zScale); // Set Size of Menu Option
			menuOptions[i].guiText.text = menuDescriptions[i]; // Set Text of Menu Option
			menuOptions[i].guiText.color = Graycolor; // Set Color of Menu Option
			menuOptions[i].SetActive(true); // Set Active State of Menu Option

			xPos += xOffset; // Move xPos by xOffset
			yPos -= yOffset; // Move yPos down by yOffset for the next menu option
		}


			//brightness
		brightDisplay = (GameObject)Instantiate(guiTextClone, new Vector3(0,0,0), Quaternion.identity);
		brightDisplay.gameObject.name = "GUITextObject(Clone): Brightness";
		brightDisplay.transform.position = new Vector3(0.60f, 0.43f, 1.0f);
		brightDisplay.guiText.color = Whitecolor;
		brightDisplay.guiText.text = brightness.ToString();

		// Clones of these inactive templates start inactive on later pauses, which is why each
		// text object is activated explicitly; OnGUI activates brightDisplay.
		guiTextObject.SetActive(false);
		guiTextClone.SetActive(false);
	}
	
	public virtual void CleanupObjects () {
		foreach (GameObject options in menuOptions) {
			Destroy(options);
		}	
		Destroy(backgroundTextureObjectClone);
		Destroy(backgroundTextureObjectClone2);
		Destroy(menuTitleClone);
		Destroy(guiTextClone);
		Destroy(livesUsedClone);
		Destroy(livesUsedDisplayClone);
		Destroy (brightDisplay);
		
		Time.timeScale = 1;
		paused = false;
		
		// CreateObjects walks yPos down per option, so it is restored for the next pause; xPos
		// needs no reset while xOffset is 0.
		yPos = 0.65f;
		currentMenuSelection = 0;
	}
	
	public virtual bool HandleInput () {
		//input to pause the game
		if (Input.GetButtonDown("Pause") && (!levelComplete)) {
			// The Pause button toggles the menu unless the level is complete; the saved brightness
			// is reloaded first.
			brightness = PlayerPrefs.GetFloat("brightness", brightness);
			if (paused == false) {
				CreateObjects ();
				Time.timeScale = 0;
				paused = true;
			}
			else {
				CleanupObjects ();
				paused = false;
			}
		}
		
		//input to control the menu formatting changes
		if (paused == true) {
			if (inputDelay <= 0) {
				float v = 0f;
				float h = 0f;
        		v = Input.GetAxis ("Vertical");
				h = Input.GetAxis ("Horizontal");

				// Selection wraps: with three options, down from 2 goes to 0 and up from 0 goes to
				// 2.
				if (Input.GetKey (KeyCode.DownArrow) || v < -0.8f ) {
					if (currentMenuSelection < (numberOfOptions - 1)) {
						currentMenuSelection += 1;
					}
					else {
						currentMenuSelection = 0;
					}
					inputDelay = 0.15f;
					audio.PlayOneShot(changeSelectionSFX);
				}
				else if (Input.GetKey (KeyCode.UpArrow) || v > 0.8f ) {
					if (currentMenuSelection > 0) {
						currentMenuSelection -= 1;
					}
					else {
						currentMenuSelection = numberOfOptions - 1;
					}
					inputDelay = 0.15f;
					audio.PlayOneShot(changeSelectionSFX);
				}

				// Left and right act only on the Brightness option, stepping by 1 within 0 to
				// brightnesshighest with the shorter 0.02 delay so held input repeats faster.
				if(menuDescriptions[currentMenuSelection] == "Brightness") {
					if (Input.GetButton("Move Right") || h > 0.8f) {
						if(brightness < brightnesshighest)
						{
							inputDelay = 0.02f;
							brightness = brightness + 1;
							audio.PlayOneShot(changeSelectionSFX);
						}						
					}

					else if (Input.GetButton("Move Left") || h < -0.8f) {
						if(brightness > 0)
						{
							inputDelay = 0.02f;
							brightness = brightness - 1;
						audio.PlayOneShot(changeSelectionSFX);
						}						
					}

					// Shown as a percentage of the maximum: 50 of 100 shows "50", and 150 of 200
					// shows "75".
					brightDisplay.guiText.text = (brightness/brightnesshighest*100).ToString("F0");
				}
			}
			else {
				inputDelay -= inputTimer;
			}
			// Confirm is checked on every paused frame, regardless of inputDelay, and its result
			// becomes HandleInput's return value.
			if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Return)) {
				audio.PlayOneShot(confirmSelectionSFX);
				inputDelay = 0.15f;
				return ConfirmSelection();
			}
						
			// Repaints only on a change: the old option returns to grey, normal scale and depth
			// 2.0, and the new one turns white at depth 1.5.
			if (previousSelection != currentMenuSelection) {
				menuOptions[previousSelection].guiText.color = Graycolor;
				menuOptions[previousSelection].transform.localScale = new Vector3(xScale, yScale, 1.0f);
				menuOptions[previousSelection].transform.position = new Vector3(menuOptions[previousSelection].transform.position.x, menuOptions[previousSelection].transform.position.y, 2.0f);
				previousSelection = currentMenuSelection;
			}
			else {
				return true;
			}
			
			menuOptions[currentMenuSelection].guiText.color = Whitecolor;
			menuOptions[currentMenuSelection].transform.localScale = new Vector3(xScale * selectedScale, yScale * selectedScale, 1.0f);
			menuOptions[currentMenuSelection].transform.position = new Vector3(menuOptions[currentMenuSelection].transform.position.x, menuOptions[currentMenuSelection].transform.position.y, 1.5f);
		}
		return true;
	}
	
	public virtual bool ConfirmSelection () {
		string menuText = null;
		
		// A destroyed option tests false and is handled as Continue.
		if (menuOptions[currentMenuSelection]) {
			menuText = menuOptions[currentMenuSelection].guiText.text;
		}
		else {
			menuText = "Continue";
		}
		// Matches on the shown label; false means the menu closed, and any other label, such as
		// Brightness, keeps it open with true.
		switch(menuText) {
			case "Continue": 
			Debug.Log ("CONTINUE WAS SELECTED");
			CleanupObjects ();
			return false;
			case "Restart":
			Debug.Log ("RESTART WAS SELECTED");
			CleanupObjects ();
			StainedGlassCollect.glassCollected = 0;
			Application.LoadLevel(Application.loadedLevel);
			return false;
			case "Quit":
			Debug.Log ("QUIT WAS SELECTED");
			CleanupObjects();
			StainedGlassCollect.glassCollected = 0;
			Application.LoadLevel("MainMenu");
			return false;
			default:
			return true;
		}
	}
	
	public virtual void OnGUI () {
		GUI.skin = skin;
		
		// Layout is authored for 640x400 and stretched: at 1280x800 the slider rect (270, 220,
		// 100, 25) covers (540, 440, 200, 50) pixels.
		scale.x = Screen.width/originalWidth;  // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;

		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);


		if (paused == true && menuDescriptions[currentMenuSelection] == "Brightness") {

			// The slider writes brightness directly and saves it on every GUI event while
			// selected, where Update and HandleInput read it back.
			brightness = (GUI.HorizontalSlider (new Rect (270, 220, 100, 25), brightness, 0, brightnesshighest));
			brightDisplay.SetActive(true);
			PlayerPrefs.SetFloat("brightness", brightness);
		}
		else {
			if (brightDisplay)
				brightDisplay.SetActive(false);
		}
	}
}
