/*
 * Runs an in-game pause menu that the Pause button opens and closes, but only while the end-game
 * object does not report the game as over. Opening builds a title, a background and one text per
 * description from a single text template, then freezes time; closing destroys them and restores
 * time, selection and volume. While paused, HandleInput moves a wrapping highlight, changes
 * brightness on a "Brightness" entry and passes confirmations to ConfirmSelection, which acts on
 * the chosen option's text. The key handling and the OnGUI slider both write the shared brightness
 * field, which Update turns into ambient light each frame.
 */
using UnityEngine;

public class mainMenuNEW : MonoBehaviour 
{
	public Color Yellowcolor;
	public Color Whitecolor;
	



	public string[] menuDescriptions;
	private GameObject[] menuOptions;
		
	public GameObject guiTextObject;
	
	/// <summary>
	/// Index into menuDescriptions and menuOptions; up and down moves wrap around at both ends.
	/// </summary>
	public int currentMenuSelection;
	
	public AudioClip changeSelectionSFX;
	public AudioClip confirmSelectionSFX;
	
	private float currentDisplayTimer;
	private float maxDisplayTimer;
	
	private GameObject guiTextClone;
	private GameObject debugTextClone;
	private GameObject menuTitleClone;
	
	private Vector3[] helpMenuItemPositions;
	
	private float helpMenuXOffset;
	private float helpMenuYOffset;
	
	private float xPos = 0.5f;
	private float yPos = 0.65f;
	private float yOffset = 0.05f;
	private float xScale = 0.05f;
	private float yScale = 0.06f;
	private float zScale = 1f;
	
	private float selectedScale = 1f;
	/// <summary>
	/// Input lock while paused; HandleInput subtracts inputTimer from it each frame, so 0.15 with
	/// an inputTimer of 0.05 blocks moves for about three frames.
	/// </summary>
	private float inputDelay = 0.05f;
	
	public GUITexture backgroundTextureObject;
	private GUITexture backgroundTextureObjectClone;
	
	private GameObject sceneManager;
	
	private float xOffset;
	/// <summary>
	/// Ambient grey level on a 0 to 255 scale; the slider covers 0 to 60, the keys 1 to 60.
	/// </summary>
	private float brightness = 30f;
	
	private float originalWidth = 640f;
	private float originalHeight = 400f;
	
	/// <summary>
	/// Taken off inputDelay once per frame rather than scaled by time, so the lock still runs out
	/// while Time.timeScale is 0.
	/// </summary>
	public float inputTimer;
	
	private int numberOfOptions;
	/// <summary>
	/// Index whose highlight was last drawn; CreateObjects sets it to the last entry so that, with
	/// selection 0 and several options, the first paused frame sees a change and highlights entry
	/// 0.
	/// </summary>
	private int previousSelection;
	private bool paused;
	
	public bool levelComplete;
	private Color32 ambientColor;
	
	private Vector3 scale;
	
	private GameObject gameOverScript;
	
	private float curVolume;

	
	void Start () 
	{
		// Start needs the "Candle End Game" object with a script_endGameMenu; its gameOver flag is
		// copied here and again every Update.
		gameOverScript = GameObject.Find ("Candle End Game");
		levelComplete = gameOverScript.GetComponent<script_endGameMenu>().gameOver;

		// Kept so CleanupObjects can put the volume back when the menu closes.
		curVolume = audio.volume;
		audio.Play();
	}
	
	void Update () 
	{
		// Example: brightness 30 gives 30/255, about 0.12, on each channel; 255/255 is integer
		// division and gives alpha 1.
		ambientColor = new Color(brightness/255, brightness/255, brightness/255, 255/255);
		RenderSettings.ambientLight = ambientColor;
		
		levelComplete = gameOverScript.GetComponent<script_endGameMenu>().gameOver;
		
		HandleInput();
	}
	
	void CreateObjects()
	{
		if(guiTextObject)
		{
			// The copy made here serves as the template for the title and every option.
			guiTextClone = Instantiate(guiTextObject) as GameObject;
		}
		
		if(guiTextClone)
		{
			menuTitleClone = Instantiate(guiTextClone, Vector3.zero, Quaternion.identity) as GameObject;
			menuTitleClone.gameObject.name = "GUITextObject(Clone): menuTitleClone";
			// Viewport coordinates: 0.5 is the horizontal centre and 0.75 is three quarters up; z
			// sets the draw order among GUI elements.
			menuTitleClone.transform.position = new Vector3(0.5f, 0.75f, 1f);
			menuTitleClone.guiText.text = "The Candle is Resting...";
			menuTitleClone.transform.localScale = new Vector3(0.05f, 0.07f, 1f);
			menuTitleClone.guiText.color = Whitecolor;
			
			menuTitleClone.SetActive(true);
		}
		

		backgroundTextureObjectClone = Instantiate(backgroundTextureObject) as GUITexture;
		backgroundTextureObjectClone.transform.position = new Vector3(0.5f, 0.61f, 0.5f);
		backgroundTextureObjectClone.transform.localScale = new Vector3(0.55f, 0.46f, 1f);

		
		numberOfOptions = menuDescriptions.Length;
		previousSelection = numberOfOptions - 1;
		
		menuOptions = new GameObject[numberOfOptions];
		
		// Options stack downward from yPos, 0.05 apart, so three entries land at y 0.65, 0.60 and
		// 0.55; xOffset is never assigned in this class, so x stays at 0.5.
		for(int i = 0; i < numberOfOptions; i++)
		{
			menuOptions[i] = Instantiate(guiTextClone, Vector3.zero, Quaternion.identity) as GameObject;
			menuOptions[i].gameObject.name = "GUITextObject(Clone): " + menuDescriptions[i];
			menuOptions[i].transform.position = new Vector3(xPos, yPos, 2f);
			menuOptions[i].transform.localScale = new Vector3(xScale, yScale, zScale);
			menuOptions[i].guiText.text = menuDescriptions[i];
			menuOptions[i].guiText.color = Yellowcolor;
			menuOptions[i].SetActive(true);
			xPos += xOffset;
			yPos -= yOffset;
			
		}
		
		// Both templates are hidden so only the clones show; the clone is kept so CleanupObjects
		// can destroy it.
		guiTextObject.SetActive(false);
		guiTextClone.SetActive(false);
		
	}
	
	public void CleanupObjects()
	{
		foreach(GameObject menuOption in menuOptions)
		{
			Destroy(menuOption);
		}
		
		Destroy(backgroundTextureObjectClone.gameObject);
		Destroy(debugTextClone);
		Destroy(menuTitleClone);
		Destroy(guiTextClone);
		
		// Undoes the freeze from HandleInput; Restart and Quit call this before loading a scene,
		// so the new scene starts at normal speed.
		Time.timeScale = 1f;
		paused = false;
		// CreateObjects' loop moved yPos down, so resetting it makes the next opening start again
		// at 0.65.
		yPos = 0.65f;
		
		
		currentMenuSelection = 0;
		
		audio.volume = curVolume;


	}
	
	bool HandleInput()
	{
		if(Input.GetButtonDown("Pause") && !levelComplete)
		{
			if(!paused)
			{
				CreateObjects();
				
				Time.timeScale = 0f;
				paused = true;
			}
			else
			{
				CleanupObjects();
				paused = false;
			}
		}
		
		if(paused)
		{
			// Only moves and brightness wait for the lock; the confirm check below runs on any
			// paused frame.
			if(inputDelay > 0)
			{
				inputDelay -= inputTimer;
			}
			else
			{
				float inputV = Input.GetAxis("Vertical");
				float inputH = Input.GetAxis("Horizontal");
				
				if(Input.GetKeyDown(KeyCode.DownArrow) || inputV < -0.8f)
				{
					if(currentMenuSelection < numberOfOptions - 1)
					{
						currentMenuSelection++;
					}
					else
					{
						currentMenuSelection = 0;
					}
					
					inputDelay = 0.15f;
					
					audio.PlayOneShot(changeSelectionSFX);
				}
				else if(Input.GetKeyDown(KeyCode.UpArrow) || inputV > 0.8f)
				{
					if(currentMenuSelection > 0)
					{
						currentMenuSelection--;
					}
					else
					{
						currentMenuSelection = numberOfOptions - 1;
					}
					
					inputDelay = 0.15f;
					
					audio.PlayOneShot(changeSelectionSFX);
				}
				
				// Matches the entry's text, so the keys act only while the highlighted entry reads
				// exactly "Brightness". Holding a key changes the value by 1 per frame, for
				// example from 30 to 60 in 30 frames, and the cue plays only when audio.isPlaying
				// is false.
				if (menuDescriptions[currentMenuSelection] == "Brightness")
				{	
					if((Input.GetButton("Move Right") || inputH > 0.8f) && brightness <= 59)
					{
						brightness ++;
						if (!audio.isPlaying)
						{
							audio.PlayOneShot(changeSelectionSFX);
						}
					}
					else if(Input.GetButton("Move Left") || inputH < -0.8f)
					{
						if (brightness > 1)
						{
							brightness--;
							if (!audio.isPlaying)
							{
								audio.PlayOneShot(changeSelectionSFX);
							}
						}
					}
				}
			}
			
			
			if(Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Return))
			{
				
				audio.PlayOneShot(confirmSelectionSFX);
				inputDelay = 0.15f;
				
				return ConfirmSelection();
			}
			
			// Redraws only on a change: the old entry gets its normal colour, scale and z 2 back,
			// and when nothing moved the method returns before touching the current entry.
			if(previousSelection != currentMenuSelection)
			{
				menuOptions[previousSelection].guiText.color = Yellowcolor;
				menuOptions[previousSelection].transform.localScale = new Vector3(xScale, yScale, 1f);
				menuOptions[previousSelection].transform.position = new Vector3(menuOptions[previousSelection].transform.position.x, menuOptions[previousSelection].transform.position.y, 2f);
				
				previousSelection = currentMenuSelection;
			}
			else
			{
				return true;
			}
			
			menuOptions[currentMenuSelection].guiText.color = Whitecolor;
			// With selectedScale 1 the highlighted entry keeps the others' size (0.05 by 0.06).
			menuOptions[currentMenuSelection].transform.localScale = new Vector3(xScale * selectedScale, yScale * selectedScale, 1f);
			menuOptions[currentMenuSelection].transform.position = new Vector3(menuOptions[currentMenuSelection].transform.position.x, menuOptions[currentMenuSelection].transform.position.y, 1.5f);
		}
		return true;
	}
	
	bool ConfirmSelection()
	{
		string selectedOption;
		
		// A destroyed option tests false in Unity, and the choice then falls back to Continue.
		if(menuOptions[currentMenuSelection])
		{
			selectedOption = menuOptions[currentMenuSelection].guiText.text;
		}
		else
		{
			selectedOption = "Continue";
		}
		
		// Any other text, such as Brightness, falls through to return true and leaves the menu
		// open.
		switch(selectedOption)
		{
		case "Continue":
			print("CONTINUE WAS SELECTED");
			CleanupObjects();
			return false;
	
		
		case "Restart":
			print("RESTART WAS SELECTED");
			CleanupObjects();
			Application.LoadLevel(Application.loadedLevel);
			return false;
			
		case "Quit":
			print("QUIT WAS SELECTED");
			CleanupObjects();
			Application.LoadLevel("MainMenu");
			return false;

		}
		return true;
	}
	
	void OnGUI()
	{
		// Example: a 1280 by 800 screen gives scale 2, so the slider placed at (270, 220) in the
		// 640 by 400 layout draws at (540, 440).
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1.0f;
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(paused)
		{
			brightness = GUI.HorizontalSlider(new Rect(270, 220, 100, 25), brightness, 0, 60);
		}
		
		
		GUI.matrix = oldMatrix;
	}



}
