/*
 * Runs a title-style menu that opens at Start when startOnAwake is set, or on a Return press, and
 * fades music volume and text alpha in and out over fixed steps. CreateObjects builds a title, an
 * optional background and one text per description from a shared template; CleanupObjects destroys
 * them and resets the layout and selection. Update polls navigation behind an input lock and
 * redraws the highlight on every active frame, while confirming one of the first four entries only
 * starts the fade-out, whose end calls CleanupObjects. FixedUpdate applies the fades and turns the
 * shared brightness, which the OnGUI slider and the horizontal axis also set, into ambient light.
 */
using UnityEngine;

public class script_baseMenu : MonoBehaviour 
{
	public GUITexture backgroundTextureObject;
	
	/// <summary>
	/// Viewport position of the title: 0.5 centres it and 0.8 puts it four fifths of the way up the
	/// screen.
	/// </summary>
	public Vector3 menutTitleStartPosition = new Vector3(0.5f, 0.8f, 1f);
	public Vector3 menuTitleScale = new Vector3(0.12f, 0.2f, 0.1f);
	
	public Vector3 menuStartPosition = new Vector3(0.5f, 0.65f, 1f);
	public Vector3 menuOptionTextScale = new Vector3(0.1f, 0.1f, 1f);
	/// <summary>
	/// CreateObjects uses only y, placing each option this far below the previous one;
	/// UpdateMenuObjects also steps x and z.
	/// </summary>
	public Vector3 menuOptionOffset = new Vector3(0,0.1f,0);
	/// <summary>
	/// The highlighted entry is drawn at 90% of the normal text scale, so 0.1 becomes 0.09.
	/// </summary>
	private float selectedScale = 0.9f;
	
	/// <summary>
	/// Counted down once per Update, so 0.5 in steps of 0.05 locks input for 10 frames after each
	/// move.
	/// </summary>
	private float inputDelay = 0.5f;
	private float inputDelayStep = 0.05f;
	
	/// <summary>
	/// An axis value must go past plus or minus 0.8 to count as a move, so small stick drift is
	/// ignored.
	/// </summary>
	private float joystickDeadZone = 0.8f;
	
	public string[] menuDescriptions;
	public GameObject[] menuOptions;
		
	public GameObject guiTextObject;
	
	public AudioClip changeSelectionSFX;
	public AudioClip confirmSelectionSFX;
	
	public string menuTitleString;
	public Color menuTitleColor;
	
	public int currentMenuSelection;
	
	public Color menuOptionColor;
	public Color menuOptionSelectedColor;
	
	public bool startOnAwake;
	public bool fadeIn;
	public bool fadeOut;
	/// <summary>
	/// Applied per FixedUpdate step: volume rises 0.01 while fading in (100 steps from 0 to 1) and
	/// falls 0.02 while fading out (50 steps from 1 to 0).
	/// </summary>
	private float fadeInSpeed = 0.01f;
	private float fadeOutSpeed = 0.02f;
	public bool isDebugEnabled;
	
	private GameObject menuTitleClone;
	
	private int numberOfOptions;
	private int previousSelection;
	
	private Vector3 originalStartPosition;
	private Vector3 originalScale;
	
	/// <summary>
	/// Gates input handling and the slider; it is set when the menu opens and cleared by
	/// CleanupObjects.
	/// </summary>
	private bool isActive;
	
	private float currentAlpha;
	
	public bool levelComplete;

	
	public AudioClip menuBackgroundMusic;
	private GUITexture backgroundTextureObjectClone;
	
	private bool paused;
	private float brightness = 30f;
	private Color32 ambientColor;
	
	private float originalWidth = 640f;
	private float originalHeight = 400f;

	private Vector3 scale;
	
	/// <summary>
	/// Volume driven by the fades; CreateObjects starts it at 0 when fading in, otherwise at the
	/// source's present volume.
	/// </summary>
	private float currentVolume;
	
	private GameObject gameOverScript;
	
	void Start () 
	{
		// When this flag is off, the menu is built only once Return is pressed in HandleInput.
		if (startOnAwake)
		{
			CreateObjects();
		}
	}
	
	/// <summary>
	/// The fades and the ambient light run at the physics rate; input is polled in Update, so each
	/// key press is seen once.
	/// </summary>
	public void FixedUpdate()
	{
		if(fadeIn)
		{
			FadeIn();
		}
		
		if(fadeOut)
		{
			FadeOut();
		}

		// Example: brightness 30 gives about 0.12 on each channel; the alpha term is integer
		// division and equals 1.
		ambientColor = new Color(brightness/255, brightness/255, brightness/255, 255/255);
		RenderSettings.ambientLight = ambientColor;
	}
	
	void Update()
	{
		HandleInput();
	}
	
	void CreateObjects()
	{
		// A fade-in starts from silence and FadeIn raises the volume; otherwise the music keeps
		// the volume the source already had.
		if(fadeIn)
		{
			currentVolume = 0f;
		}
		else
		{
			currentVolume = audio.volume;
		}
		
		audio.volume = currentVolume;
		
		audio.clip = menuBackgroundMusic;
		audio.loop = true;
		
		// If no music clip is assigned, the menu still opens, just without playing anything.
		if(audio.clip != null)
		{
			audio.Play();
		}
		
		if(guiTextObject)
		{
			// The title takes its place and scale from menutTitleStartPosition and menuTitleScale.
			menuTitleClone = Instantiate(guiTextObject, Vector3.zero, Quaternion.identity) as GameObject;
			menuTitleClone.gameObject.name = "GUITextObject(Clone): menuTitleClone";
			menuTitleClone.transform.position = menutTitleStartPosition;
			menuTitleClone.guiText.text = menuTitleString;
			menuTitleClone.transform.localScale = menuTitleScale;
			menuTitleClone.guiText.color = menuTitleColor;
			
			menuTitleClone.SetActive(true);
		}
		
		if(backgroundTextureObject)
		{
			// Created only when a background texture is assigned; CleanupObjects destroys its game
			// object.
			backgroundTextureObjectClone = Instantiate(backgroundTextureObject) as GUITexture;
			backgroundTextureObjectClone.transform.position = new Vector3(0.5f, 0.61f, 0.5f);
			backgroundTextureObjectClone.transform.localScale = new Vector3(0.5f, 0.46f, 1f);
			backgroundTextureObjectClone.enabled = true;
		}
		
		numberOfOptions = menuDescriptions.Length;
		// Set to the last entry so that, with selection 0 and several options, the first
		// UpdateCurrentSelection sees a change and highlights entry 0.
		previousSelection = numberOfOptions - 1;
		
		menuOptions = new GameObject[numberOfOptions];
		// The loop below moves menuStartPosition down by menuOptionOffset.y per entry: four
		// entries sit at y 0.65, 0.55, 0.45 and 0.35, leaving it at 0.25.
		originalStartPosition = menuStartPosition;
		
		for(int i = 0; i < numberOfOptions; i++)
		{
			menuOptions[i] = Instantiate(guiTextObject, Vector3.zero, Quaternion.identity) as GameObject;
			menuOptions[i].gameObject.name = "GUITextObject(Clone): " + menuDescriptions[i];
			menuOptions[i].transform.position = menuStartPosition;
			menuOptions[i].transform.localScale = menuOptionTextScale;
			menuOptions[i].guiText.text = menuDescriptions[i];
			menuOptions[i].guiText.color = menuOptionColor;
			menuOptions[i].SetActive(true);
			
			menuStartPosition.y -= menuOptionOffset.y;
		}
		
		// The template is hidden after copying, so only the clones are visible; on later openings
		// it is copied while inactive, and each clone is switched on by its own SetActive(true).
		guiTextObject.SetActive(false);
		
		isActive = true;
	}
	
	public void CleanupObjects()
	{
		foreach(GameObject menuOption in menuOptions)
		{
			Destroy(menuOption);
		}
		
		Destroy(backgroundTextureObjectClone.gameObject);
		Destroy(menuTitleClone);
		
		// CreateObjects kept the start position in originalStartPosition, so the next opening lays
		// the options out from the same place.
		menuStartPosition = originalStartPosition;
		
		currentMenuSelection = 0;
		
		// Puts the source back at the fade's current level, which is 0 when this is called from
		// FadeOut.
		audio.volume = currentVolume;
		
		Time.timeScale = 1f;
		isActive = false;
	}
		
	void HandleInput()
	{
		// Return opens the menu here; the opening frame skips the input below, so that press does
		// not also confirm.
		if(Input.GetKeyDown(KeyCode.Return) && !isActive)
		{
			isActive = true;
			fadeIn = true;
			CreateObjects();
		}
		
		else if(isActive)
		{
			// The lock drops by a fixed step per Update, whatever the frame time; only moves and
			// brightness wait for it.
			if(inputDelay > 0)
			{
				inputDelay -= inputDelayStep;
			}
			else
			{
				// do polling data for input in here
				float inputV = Input.GetAxis("Vertical");
				float inputH = Input.GetAxis("Horizontal");
				
				if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || inputV < -joystickDeadZone)
				{
					if(currentMenuSelection < numberOfOptions - 1)
					{
						currentMenuSelection++;
					}
					else
					{
						currentMenuSelection = 0;
					}
					
					// Moves use a longer 0.5 lock, ten frames, against the pause menu's 0.15.
					inputDelay = 0.5f;
					
					audio.PlayOneShot(changeSelectionSFX);
					
				}
				else if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || inputV > joystickDeadZone)
				{
					if(currentMenuSelection > 0)
					{
						currentMenuSelection--;
					}
					else
					{
						currentMenuSelection = numberOfOptions - 1;
					}
					
					inputDelay = 0.5f;
					
					audio.PlayOneShot(changeSelectionSFX);
				}
				else if((inputH < -joystickDeadZone || inputH > joystickDeadZone))
				{
					// Adds the raw axis value, about 0.8 to 1 per frame, to brightness with no 0 to
					// 60 clamp, unlike the slider.
					brightness += inputH;
					print ("HORIZONTAL MOVEMENT DETECTED!");
				}
			}

			// Runs on every active frame, locked ones included, so the highlight follows each move
			// at once.
			UpdateCurrentSelection();
			
			// Confirming is not behind the lock, so Shoot or Return works on any active frame
			// after the one that opened the menu.
			if(Input.GetButtonDown("Shoot") || Input.GetKeyDown(KeyCode.Return))
			{
				audio.PlayOneShot(confirmSelectionSFX);
				
				ConfirmSelection();
			}
		}
	}
	
	void ConfirmSelection()
	{
		// Entries 0 to 3 each only log their name and start the fade-out; a higher index does
		// nothing, and no scene is loaded here.
		switch(currentMenuSelection)
		{
		case 0:
			print (menuDescriptions[currentMenuSelection] + " WAS SELECTED");
			fadeOut = true;
			break;
		
		case 1:
			print (menuDescriptions[currentMenuSelection] + " WAS SELECTED");
			fadeOut = true;
			break;
		
		case 2:
			print (menuDescriptions[currentMenuSelection] + " WAS SELECTED");
			fadeOut = true;
			break;
		
		case 3:
			print (menuDescriptions[currentMenuSelection] + " WAS SELECTED");
			fadeOut = true;
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Lays the options out again and rescales them when menuStartPosition or menuOptionTextScale
	/// differ from the values last applied. Positions step down by menuOptionOffset.y and across by
	/// its x and z, and the position after the last entry becomes the new reference. Each scale
	/// axis is clamped to 0.01 to 1, so (2, 0.1, 1) becomes (1, 0.1, 1), before every option takes
	/// it; originalScale starts at zero, so the first call always rescales.
	/// </summary>
	void UpdateMenuObjects()
	{
		if(!menuStartPosition.Equals(originalStartPosition))
		{
			for (int i = 0; i < numberOfOptions; i++)
			{
				menuOptions[i].transform.position = menuStartPosition;
				menuStartPosition.x += menuOptionOffset.x;
				menuStartPosition.y -= menuOptionOffset.y;
				menuStartPosition.z += menuOptionOffset.z;
			}
			
			originalStartPosition = menuStartPosition;
		}
		
		if(!menuOptionTextScale.Equals(originalScale))
		{
			menuOptionTextScale.x = Mathf.Clamp(menuOptionTextScale.x, 0.01f, 1f);
			menuOptionTextScale.y = Mathf.Clamp(menuOptionTextScale.y, 0.01f, 1f);
			menuOptionTextScale.z = Mathf.Clamp(menuOptionTextScale.z, 0.01f, 1f);
			
			for (int i = 0; i < numberOfOptions; i++)
			{
				menuOptions[i].transform.localScale = menuOptionTextScale;
			}
			
			originalScale = menuOptionTextScale;
		}
		
	}
	
	void UpdateCurrentSelection()
	{
		// Does nothing until an options array exists.
		if(menuOptions != null)
		{
			if(previousSelection != currentMenuSelection)
			{
				menuOptions[previousSelection].guiText.color = menuOptionColor;
				menuOptions[previousSelection].transform.localScale = menuOptionTextScale;
				menuOptions[previousSelection].transform.position = new Vector3(menuOptions[previousSelection].transform.position.x, menuOptions[previousSelection].transform.position.y, 1f);

				previousSelection = currentMenuSelection;
			}
			
			// The current entry is recoloured and shrunk by selectedScale on every call, not only
			// when the selection changes.
			menuOptions[currentMenuSelection].guiText.color = menuOptionSelectedColor;
			menuOptions[currentMenuSelection].transform.localScale = new Vector3(menuOptionTextScale.x * selectedScale, menuOptionTextScale.y * selectedScale, 1f);
			menuOptions[currentMenuSelection].transform.position = new Vector3(menuOptions[currentMenuSelection].transform.position.x, menuOptions[currentMenuSelection].transform.position.y, menuOptions[currentMenuSelection].transform.position.z);
		}
	}
	
	void FadeIn()
	{
		currentVolume += fadeInSpeed;
		
		// Volume is capped at 1, and reaching it ends the fade-in; the text alpha keeps whatever
		// it has gained by then.
		if(currentVolume >= 1f)
		{
			currentVolume = 1f;
			fadeIn = false;
			isActive = true;
		}
		
		audio.volume = currentVolume;
		
		Color currentColor;
		
		// Each step adds fadeOutSpeed, 0.02, to every text's alpha, twice the rate of the volume;
		// the background then copies the title's alpha.
		for(int i = 0; i < numberOfOptions; i++)
		{
			currentColor = menuOptions[i].guiText.color;
			
			currentColor.a += fadeOutSpeed;
			
			menuOptions[i].guiText.color = currentColor;
		}
		
		currentColor = menuTitleClone.guiText.color;
		currentColor.a += fadeOutSpeed;
		
		menuTitleClone.guiText.color = currentColor;
		
		Color bgColor = backgroundTextureObjectClone.guiTexture.color;
		bgColor.a = currentColor.a;
		
		backgroundTextureObjectClone.guiTexture.color = bgColor;
	}
	
	void FadeOut()
	{
		currentVolume -= fadeOutSpeed;
		
		// When the volume reaches 0 the menu is torn down; Destroy takes effect only at the end of
		// the frame, so the alpha writes below still reach the objects.
		if(currentVolume <= 0f)
		{
			currentVolume = 0f;
			fadeOut = false;
			isActive = false;
			CleanupObjects();
		}

		audio.volume = currentVolume;
		
		Color currentColor;
		
		for(int i = 0; i < numberOfOptions; i++)
		{
			currentColor = menuOptions[i].guiText.color;
			currentColor.a -= fadeOutSpeed;
			menuOptions[i].guiText.color = currentColor;
		}
		
		currentColor = menuTitleClone.guiText.color;
		currentColor.a -= fadeOutSpeed;
		
		menuTitleClone.guiText.color = currentColor;
		
		Color bgColor = backgroundTextureObjectClone.guiTexture.color;
		bgColor.a = currentColor.a;
		
		backgroundTextureObjectClone.guiTexture.color = bgColor;
	}
	
	public void OnGUI()
	{
		// Drawn before the scaling matrix is set, so the debug label uses unscaled screen pixels.
		if(isDebugEnabled)
		{
			GUI.BeginGroup (new Rect (10, 10, 100, 500));
			GUI.Label (new Rect(0,0,100,100), "DEBUG TEXT LOCATION");
			GUI.EndGroup ();
		}
	
		
		// Same 640 by 400 reference layout: at 1920 by 1200 the scale is 3, and the slider lands
		// at (810, 660).
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1.0f;
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if (isActive)
		{
			// Reads and writes the same brightness that FixedUpdate turns into ambient light, with
			// 0 at the left end and 60 at the right.
			brightness = GUI.HorizontalSlider(new Rect(270, 220, 100, 25), brightness, 0, 60);
			
		}
		
		
		GUI.matrix = oldMatrix;
	}
	
}
