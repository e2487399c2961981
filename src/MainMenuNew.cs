using System.Collections;
using UnityEngine;

public class MainMenuNew : MonoBehaviour {
	public int firstLevel;
	public Color Yellowcolor;
	public Color Whitecolor;
	public string[] menuDescriptions;
	public GameObject[] menuOptions;
	public GameObject guiTextObject;
	public int currentMenuSelection;
	public AudioClip changeSelectionSFX;
	public AudioClip confirmSelectionSFX;
	private float currentDisplayTimer;
	private float maxDisplayTimer;
	private GameObject guiTextClone;
	private GameObject menuTitleClone1;
	private GameObject menuTitleClone2;
	private GameObject menuTitleClone3;
	private GameObject copyrightClone;
	private GameObject brightDisplay;
	private Vector3[] helpMenuItemPositions;
	private float helpMenuXOffset;
	private float helpMenuYOffset;
	public GUITexture backgroundTextureObject;
	private GUITexture backgroundTextureObjectClone;
	private float xPos;
	private float yPos;
	private float xOffset;
	private float yOffset;
	private float xScale;
	private float yScale;
	private float zScale;
	private float selectedScale;
	private float inputDelay;
	public float inputTimer;
	private int numberOfOptions;
	private int previousSelection;
	private bool paused;
	private float brightness;
	public float brightnesshighest;
	private Color32 ambientColor;
	private float originalWidth;
	private float originalHeight;
	private Vector3 scale;
	private bool brightnessSliderShow;
	private float curVolume;
	private Camera MainCamera;
	private Camera CreditsCam;
	public GUISkin skin;

	public MainMenuNew() {
		xPos = 0.5f;
		yPos = 0.55f;
		yOffset = 0.06f;
		xScale = 0.06f;
		yScale = 0.06f;
		zScale = 1f;
		selectedScale = 1.1f;
		inputDelay = 0.05f;
		brightnesshighest = 80f;
		originalWidth = 640f;
		originalHeight = 400f;
	}

	public virtual void Start() {
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		CreateObjects();
		curVolume = audio.volume;
		audio.Play();
		Screen.showCursor = false;
		// This starting value is 40 with the default 80, and Update replaces it with any saved
		// PlayerPrefs value.
		brightness = brightnesshighest / 2;
	}

	public virtual void Update() {
		// Brightness in 0–255 steps maps to a grey ambient light, so 40 gives about 0.157 per
		// channel. PlayerPrefs is read after this, so a change shows from the next frame.
		ambientColor = new Color(brightness / 255, brightness / 255, brightness / 255, 255f);
		RenderSettings.ambientLight = ambientColor;
		brightness = PlayerPrefs.GetFloat("brightness", brightness);
		HandleInput();
	}

	public virtual void CreateObjects() {
		if (guiTextObject)
			this.guiTextClone = (GameObject)Object.Instantiate(guiTextObject);
		if (this.guiTextClone) {
			// The title is layered from three clones: a yellow face, a slightly larger black copy
			// just below it as a backing, and a white clone shifted right whose only visible
			// character is an "i" that fills the gap in the title text.
			this.menuTitleClone1 = (GameObject)Object.Instantiate(this.guiTextClone, Vector3.zero, Quaternion.identity);
			this.menuTitleClone1.gameObject.name = "GUITextObject(Clone): menuTitleClone";
			menuTitleClone1.transform.position = new Vector3(0.5f, 0.75f, 1);
			menuTitleClone1.guiText.text = "Candlel  ght";
			menuTitleClone1.transform.localScale = new Vector3(0.13f, 0.16f, 1);
			menuTitleClone1.guiText.color = Yellowcolor;
			menuTitleClone1.SetActive(true);
			menuTitleClone3 = (GameObject)Object.Instantiate(this.guiTextClone, Vector3.zero, Quaternion.identity);
			this.menuTitleClone3.gameObject.name = "GUITextObject(Clone): menuTitleClone";
			menuTitleClone3.transform.position = new Vector3(0.5f, 0.749f, 1);
			menuTitleClone3.guiText.text = "Candlel  ght";
			menuTitleClone3.transform.localScale = new Vector3(0.131f, 0.17f, 0.9f);
			menuTitleClone3.guiText.color = Color.black;
			menuTitleClone3.SetActive(true);
			menuTitleClone2 = (GameObject)Object.Instantiate(this.guiTextClone, Vector3.zero, Quaternion.identity);
			this.menuTitleClone2.gameObject.name = "GUITextObject(Clone): menuTitleClone";
			menuTitleClone2.transform.position = new Vector3(0.515f, 0.75f, 1);
			menuTitleClone2.guiText.text = "      i   ";
			menuTitleClone2.transform.localScale = new Vector3(0.12f, 0.15f, 1);
			menuTitleClone2.guiText.color = Whitecolor;
			menuTitleClone2.SetActive(true);
			copyrightClone = (GameObject)Object.Instantiate(this.guiTextClone, Vector3.zero, Quaternion.identity);
			this.copyrightClone.gameObject.name = "GUITextObject(Clone): copyrightClone";
			copyrightClone.transform.position = new Vector3(0.5f, 0.05f, 1);
			copyrightClone.guiText.text = "copyright 2012";
			copyrightClone.transform.localScale = new Vector3(0.03f, 0.032f, 1);
			copyrightClone.guiText.color = Whitecolor;
			copyrightClone.SetActive(true);
		}
		// previousSelection starts at the last index, so with two or more entries the first pass
		// sees it differ from selection 0 and highlights entry 0.
		numberOfOptions = menuDescriptions.Length;
		previousSelection = numberOfOptions - 1;
		menuOptions = new GameObject[numberOfOptions];
		for (int i = 0; i < numberOfOptions; i++) {
			menuOptions[i] = (GameObject)Object.Instantiate(guiTextClone);
			menuOptions[i].gameObject.name = "GUITextObject(Clone): " + menuDescriptions[i];
			menuOptions[i].transform.position = new Vector3(xPos, yPos, 2);
			menuOptions[i].transform.localScale = new Vector3(xScale, yScale, zScale);
			menuOptions[i].guiText.text = menuDescriptions[i];
			menuOptions[i].guiText.color = Whitecolor;
			menuOptions[i].SetActive(true);
			// xOffset is never assigned and stays 0, so all entries share x = 0.5 and step down by
			// yOffset: 0.55, 0.49, 0.43 and so on.
			xPos += xOffset;
			yPos -= yOffset;
		}
		brightDisplay = (GameObject)Object.Instantiate(guiTextClone, new Vector3(0,0,0), Quaternion.identity);
		brightDisplay.gameObject.name = "GUITextObject(Clone): Brightness";
		brightDisplay.transform.position = new Vector3(0.6f, 0.29f, 1);
		brightDisplay.guiText.color = Whitecolor;
		brightDisplay.guiText.text = brightness.ToString();
		guiTextObject.SetActive(false);
		this.guiTextClone.SetActive(false);
	}

	/// <summary>
	/// Runs as a coroutine: after one second it destroys every clone, then resets the selection and
	/// the audio volume.
	/// </summary>
	public virtual IEnumerator CleanupObjects() {
		yield return new WaitForSeconds(1);
		foreach (GameObject option in menuOptions)
			Object.Destroy(option);
		Object.Destroy(backgroundTextureObjectClone);
		Object.Destroy(menuTitleClone1);
		Object.Destroy(menuTitleClone2);
		Object.Destroy(menuTitleClone3);
		Object.Destroy(copyrightClone);
		Object.Destroy(this.guiTextClone);
		Object.Destroy(brightDisplay);
		yPos = 0.65f;
		currentMenuSelection = 0;
		audio.volume = curVolume;
	}

	public virtual bool HandleInput() {
		bool handled = true;
		brightnessSliderShow = false;
		brightness = PlayerPrefs.GetFloat("brightness", brightness);
		// Input is rate-limited. After a move inputDelay is set to 0.4, after a brightness step to
		// 0.1 and after a confirm to 0.15. It drops by inputTimer each frame, and input is read
		// only once it reaches zero.
		if (inputDelay > 0) {
			inputDelay -= inputTimer;
		} else {
			float vertical = 0;
			float horizontal = 0;
			vertical = Input.GetAxis("Vertical");
			horizontal = Input.GetAxis("Horizontal");
			// Down wins when both directions are held. An axis value past ±0.8 counts as a press,
			// and Down at the last entry wraps to 0.
			if (	Input.GetKey(KeyCode.DownArrow) ||
				vertical <= -0.8f) {
				if (currentMenuSelection < numberOfOptions - 1)
					currentMenuSelection = currentMenuSelection + 1;
				else
					currentMenuSelection = 0;
				inputDelay = 0.4f;
				audio.PlayOneShot(changeSelectionSFX);
			} else if (	Input.GetKey(KeyCode.UpArrow) ||
						vertical >= 0.8f) {
				if (currentMenuSelection > 0)
					currentMenuSelection = currentMenuSelection - 1;
				else
					currentMenuSelection = numberOfOptions - 1;
				inputDelay = 0.4f;
				this.audio.PlayOneShot(changeSelectionSFX);
			}
			// Each step changes brightness by one and stops at 0 or brightnesshighest. The readout
			// shows a whole percentage, so 40 of 80 shows "50".
			if (menuDescriptions[currentMenuSelection] == "Brightness") {
				// A positive horizontal axis raises the brightness, as "Move Right" does.
				if (	Input.GetButton("Move Right") || horizontal >= 0.8f) {
					if (brightness < brightnesshighest){
						inputDelay = 0.1f;
						brightness += 1;
						audio.PlayOneShot(changeSelectionSFX);
					}
				} else if(	Input.GetButton("Move Left") || horizontal <= -0.8f) {
					if (brightness > 0){
						inputDelay = 0.1f;
						brightness -= 1;
						audio.PlayOneShot(changeSelectionSFX);
					}
				}
				this.brightDisplay.guiText.text = (brightness / brightnesshighest * 100).ToString("F0");
			}
			if (	Input.GetButtonDown("Jump") ||
				Input.GetKeyDown(KeyCode.Return)) {
				audio.PlayOneShot(confirmSelectionSFX);
				inputDelay = 0.15f;
				handled = ConfirmSelection();
			} else if (previousSelection != currentMenuSelection && menuOptions[previousSelection] != null) {
				// The old entry returns to white, normal scale and z 2. The new one turns yellow,
				// grows 1.1 times on both axes from xScale and moves to z 1.5.
				menuOptions[previousSelection].guiText.color = Whitecolor;
				menuOptions[previousSelection].transform.localScale = new Vector3(xScale, yScale, 1);
				menuOptions[previousSelection].transform.position = new Vector3(menuOptions[previousSelection].transform.position.x, menuOptions[previousSelection].transform.position.y, 2);
				previousSelection = currentMenuSelection;
				menuOptions[currentMenuSelection].guiText.color = Yellowcolor;
				menuOptions[currentMenuSelection].transform.localScale = new Vector3(xScale * selectedScale, xScale * selectedScale, 1);
				menuOptions[currentMenuSelection].transform.position = new Vector3(menuOptions[currentMenuSelection].transform.position.x, menuOptions[currentMenuSelection].transform.position.y, 1.5f);
			}
		}
		return handled;
	}

	/// <summary>
	/// Acts on the selected entry's displayed text, falling back to "Adventure" if that entry
	/// object is gone. Returns false for "Adventure", "Credits" or "Quit", and true for any other
	/// label.
	/// </summary>
	public virtual bool ConfirmSelection() {
		string selection;
		if (menuOptions[currentMenuSelection])
			selection = menuOptions[currentMenuSelection].guiText.text;
		else
			selection = "Adventure";
		bool unknown;
		if (selection == "Adventure") {
			print("Adventure WAS SELECTED");
			StartCoroutine_Auto(loadFirstLevelFade());
			unknown = false;
		} else if (selection == "Credits") {
			print("Credits WAS SELECTED");
			StartCoroutine_Auto(loadCreditsFade());
			unknown = false;
		} else if (selection == "Quit") {
			print("QUIT WAS SELECTED");
			Application.Quit();
			unknown = false;
		} else {
			unknown = true;
		}
		return unknown;
	}

	public virtual void OnGUI() {
		GUI.skin = skin;
		// Scales the 640×400 layout to the screen. At 1280×800 the factor is 2, so the slider rect
		// at (270, 275) lands at (540, 550) pixels.
		this.scale.x = Screen.width / originalWidth;
		this.scale.y = Screen.height / originalHeight;
		this.scale.z = 1;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		if (menuDescriptions[currentMenuSelection] == "Brightness") {
			// The slider and the key steps change the same value. Saving it on every GUI event is
			// what Update and HandleInput read back.
			brightness = GUI.HorizontalSlider(new Rect(270, 275, 100, 25), brightness, 0, brightnesshighest);
			brightDisplay.SetActive(true);
			PlayerPrefs.SetFloat("brightness", brightness);
		} else if (brightDisplay) {
			brightDisplay.SetActive(false);
		}
	}

	public virtual IEnumerator loadFirstLevelFade() {
		// Sends "fadeOut" to the main camera and its children, waits two seconds for the fade,
		// then starts cleanup and loads scene index firstLevel.
		MainCamera.BroadcastMessage("fadeOut");
		yield return new WaitForSeconds(2);
		StartCoroutine_Auto(CleanupObjects());
		Application.LoadLevel(firstLevel);
	}

	public virtual IEnumerator loadCreditsFade() {
		// Follows the same sequence as loadFirstLevelFade but loads the scene named "Credits".
		MainCamera.BroadcastMessage("fadeOut");
		yield return new WaitForSeconds(2);
		StartCoroutine_Auto(CleanupObjects());
		Application.LoadLevel("Credits");
	}
}
