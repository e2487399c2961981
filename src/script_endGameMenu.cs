/*
 * Runs the end-of-level sequence at a candle and then shows a small results menu. When the player
 * is inside this object's trigger and presses "Burn", lightCandle hides the HUD, stops every audio
 * source and reads health, lives, lit torches, glass and map state from the player script and
 * static counters. It then plays animations, computes the score, clones the result GUI elements,
 * awards stars, and saves a new best score to PlayerPrefs under keys built from the level name.
 * After that it sets displayDone and builds the menu with CreateObjects. From the moment gameOver
 * is set, Update routes input to HandleInput, and ConfirmSelection loads a level chosen by the
 * selected option's text.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class script_endGameMenu : MonoBehaviour
{

	/// <summary>
	/// Colours for the menu and result texts: yellow for unselected options, white for the selected
	/// option and values, gray for labels, red for the high-score label.
	/// </summary>
	public Color Yellowcolor;
	public Color Whitecolor;
	public Color Graycolor;
	public Color Redcolor;

	//Menu status
	public String[] menuDescriptions;
	public GameObject[] menuOptions;
	public GameObject guiTextObject;
	public int currentMenuSelection;
	public AudioClip changeSelectionSFX;
	/// <summary>
	/// Points per item. The torch, lives, glass and map values feed the GameScore formula in
	/// lightCandle.
	/// </summary>
	public int torchValue=2000;
	public int livesValue=5000;
	public int idolsValue=1000;
	public int glassValue=1000;
	public int mapValue=15000;


    //Menu scaling & positioning
	private float currentDisplayTimer = 0.0f;
	private float maxDisplayTimer = 1f;
	
	private GameObject guiTextClone;
	private GameObject menuTitleClone;
	
	private GameObject brightDisplay;
	private Vector3[] helpMenuItemPositions;

	private float helpMenuXOffset;
	private float helpMenuYOffset;

	public GUITexture backgroundTextureObject;

	GUITexture backgroundTextureObjectClone;

	/// <summary>
	/// Start position of the first menu option in viewport units. CreateObjects moves it by xOffset
	/// and yOffset for each later option, so with xOffset at 0 and three options they sit at y
	/// 0.25, 0.205 and 0.16.
	/// </summary>
	private float xPos = 0.5f;
	private float yPos = 0.25f;
	private float xOffset;
	private float yOffset = 0.045f;
	private float xScale = 0.04f;
	private float yScale = 0.05f;
	private float zScale = 1.0f;
	private float selectedScale = 1.0f;
	
	/// <summary>
	/// Starts positive, so the first menu input is ignored until HandleInput has counted it below
	/// zero. After each move or selection it is reset to 0.4 or 0.15.
	/// </summary>
	private float inputDelay = 0.05f;
	public float inputTimer;
	
	private int numberOfOptions;
	private int previousSelection;
	
	private bool paused = false;
	public bool levelComplete=false;

	/// <summary>
	/// Reference resolution that OnGUI scales the IMGUI matrix from.
	/// </summary>
	private float originalWidth = 640; 
	private float originalHeight = 400; 
	private Vector3 scale;

	private GameObject gameOverScript;
	private float curVolume;
	public GUISkin skin;

	public ParticleSystem MarkerParticle;
	public ParticleSystem CandleParticle;
	public ParticleSystem startParticle;

	public bool gameOver;
	public bool displayDone;
	public int GameScore;
	public GUIText HighScoreLabel;
	public GUIText HighScoreDisplay;
	public GUIText ScoreLabel;
	public GUIText ScoreDisplay;
	public GUIText LivesLabel;
	public GUIText LivesDisplay;
	public GUIText TorchLabel;
	public GUIText TorchDisplay;
	public GUITexture TorchIcon;
	public GUIText GlassLabel;
	public GUIText GlassDisplay;
	public GUITexture GlassIcon;
	public GUIText MapLabel;
	public GUIText MapDisplay;
	public GUITexture MapIcon;

	public GUITexture star;
	public GUITexture starUnchecked;
	public GUITexture newHighscore;



	public AudioClip LevelCompleteAudio;
	public AudioClip StarAudio;
	public AudioClip highscoreAudio;

	private GameObject player;
	private float health;
	private int livesUsed;
	private int LitTorches;
	private int glassCollected;
	/// <summary>
	/// Boxed so it can take ChestOpenClose.MapFound directly. Awake sets it to false, and
	/// lightCandle compares it with object.Equals.
	/// </summary>
	private System.Object mapfound;
	private int mapScore;

	public GUITexture uiBackground;
	private GUITexture uiClone;
	public GUITexture hintBackground;
	private GUITexture hintClone;

	//Start3 star restrictions
	public int oneStarScore=20000;
	/// <summary>
	/// Score thresholds for one, two and three stars. The same values grade both the stored best
	/// score (top row) and this run's GameScore (bottom row).
	/// </summary>
	public int twoStarScore=35000;
	public int threeStarScore=60000;
	
	//Pause reference for audio lowering
	private GameObject pauser;
	/// <summary>
	/// Pause-manager object. lightCandle sets its levelComplete flag and fades and stops its audio.
	/// </summary>
	private Boolean menuCreated=false;

	private GameObject torch1;
	private GameObject torch2;
	private GameObject torch3;

	private GameObject glassCollectedIcon;
	private GameObject glassCollectedNumber;
	private GameObject glassCollectedBackground;
	private GameObject glassText;
	private GameObject checkmarkGlass;

	private GameObject idolsIcon;
	private GameObject idolsNumber;
	private GameObject idolsBackground;
	private GameObject idolsLabel;
	private GameObject idolsText;
	private GameObject checkmarkIdols;


	/// <summary>
	/// Caches the scene objects by exact name or tag. Any that is missing makes the later access to
	/// it fail. The player and pause scripts are fetched by type-name string and held as dynamic,
	/// so their members are resolved at run time.
	/// </summary>
	public virtual void Start ()
	{
		gameOverScript = GameObject.Find("Candle End Game");
		pauser = GameObject.FindGameObjectWithTag("GameManager");
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		pauserScript = pauser.GetComponent("script_pauseMenu");

		torch1 = GameObject.Find("TorchOn1");
		torch2 = GameObject.Find("TorchOn2");
		torch3 = GameObject.Find("TorchOn3");

		glassCollectedIcon = GameObject.Find("Glass Collected");
		glassCollectedNumber = GameObject.Find("GUI Text - Glass Collected");
		glassText = GameObject.Find("GUI Text - Glass (/25)");
		glassCollectedBackground = GameObject.Find("Glass Collected Background");
		checkmarkGlass = GameObject.Find("Checkmark Glass");

		idolsIcon = GameObject.Find("Baby Candle Icon");
		idolsNumber = GameObject.Find("GUI Text - Baby Candles");
		idolsBackground = GameObject.Find("Baby Candles Background");
		idolsLabel = GameObject.Find("GUI Text - Baby Candles Label");
		idolsText = GameObject.Find("GUI Text - Baby Candles (/10)");
		checkmarkIdols = GameObject.Find("Checkmark Idols");

		// Starts this object's own AudioSource. lightCandle later stops every AudioSource in the
		// scene.
		audio.Play();
                                                                                                          
	}                                           
	
	/// <summary>
	/// Runs before any Start. It sets the result texts' scale and colour on the referenced objects
	/// so that the clones made in lightCandle copy these settings.
	/// </summary>
	public virtual void Awake ()
	{
		LitTorches=0; //base value
		glassCollected=0;
		mapfound=false;	
		// PlayerPrefs.GetInt returns 0 for a missing key, so a level with no saved score shows
		// 5000 as its best.
		if(PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ")==0)
		HighScoreDisplay.text="5000";
		else
		HighScoreDisplay.text=string.Empty + PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ");
		HighScoreLabel.transform.localScale = new Vector3(0.05f, 0.075f, 0.04f);
		HighScoreLabel.guiText.color = Redcolor;
		HighScoreDisplay.transform.localScale = new Vector3(0.04f, 0.07f, 0.04f);
		HighScoreDisplay.guiText.color = Whitecolor;
		LivesLabel.transform.localScale = new Vector3(0.04f, 0.07f, 0.04f);
		LivesLabel.guiText.color = Graycolor;
		LivesDisplay.transform.localScale = new Vector3(0.03f, 0.06f, 0.04f);
		LivesDisplay.guiText.color = Whitecolor;
		TorchLabel.transform.localScale = new Vector3(0.04f, 0.07f, 0.04f);
		TorchIcon.transform.localScale = new Vector3(0.04f, 0.07f, 0.04f);
		TorchLabel.guiText.color = Graycolor;
		TorchDisplay.transform.localScale = new Vector3(0.03f, 0.06f, 0.04f);
		TorchDisplay.guiText.color = Whitecolor;
		GlassLabel.transform.localScale = new Vector3(0.04f, 0.07f, 0.04f);
		GlassLabel.guiText.color = Graycolor;
		GlassDisplay.transform.localScale = new Vector3(0.03f, 0.06f, 0.04f);
		GlassIcon.transform.localScale = new Vector3(0.025f, 0.05f, 0.04f);
		GlassDisplay.guiText.color = Whitecolor;
		star.transform.localScale = new Vector3(0.05f, 0.075f, 0.05f);
		starUnchecked.transform.localScale = new Vector3(0.05f, 0.075f, 0.05f);
		
	}

	/// <summary>
	/// Hides the in-level HUD objects found in Start, so they don't overlap the results screen. The
	/// first thing lightCandle does is call it.
	/// </summary>
	public virtual void turnOffUI ()
	{
		torch1.gameObject.active=false;
		torch2.gameObject.active=false;
		torch3.gameObject.active=false;

		glassCollectedIcon.gameObject.active=false;
		glassCollectedNumber.gameObject.active=false;
		glassText.gameObject.active=false;
		checkmarkGlass.gameObject.active=false;
		glassCollectedBackground.gameObject.active=false;

		idolsIcon.gameObject.active=false;
		idolsNumber.gameObject.active=false;
		idolsLabel.gameObject.active=false;
		idolsText.gameObject.active=false;
		idolsBackground.gameObject.active=false;
		checkmarkIdols.gameObject.active=false;
	}
	
	/// <summary>
	/// Set and cleared by the trigger callbacks. It gates the "Burn" input in Update.
	/// </summary>
	private Boolean playerAtCandle = false;
	
	public virtual void Update ()
	{
		
		// gameOver becomes true in the middle of lightCandle, but HandleInput does nothing until
		// displayDone is set at the end of the sequence.
		if(gameOver==true){ //once the game is over, handle menu input
		
			HandleInput();
		
		} // end if gameOver==true
		// lightCandle sets playerScript.GameOver to true before its first yield, so a second
		// "Burn" press can't start the sequence again.
		if(playerAtCandle == true && playerScript.GameOver == false){
			
			if (Input.GetButtonDown("Burn")) StartCoroutine(lightCandle());
		}
		
		if(Input.GetKey(KeyCode.F8)){ //this is a tool to wipe all info to defaults, DO NOT DISTRIBUTE INTO FINAL GAME!
			PlayerPrefs.SetInt(Application.loadedLevelName + " - Score = ", 5000);
			PlayerPrefs.SetInt(Application.loadedLevelName + " - Wax = ", 0);
		
		}
	
	}

	/// <summary>
	/// Held as dynamic because Start fetches them by string name. A typo in a member name here
	/// fails only at run time.
	/// </summary>
	private dynamic playerScript;
	private dynamic pauserScript;

	/// <summary>
	/// Coroutine that drives the whole end-of-level sequence. It must run after Start has cached
	/// the objects it uses. Its waits add up to about 3.8 seconds before the score is computed,
	/// plus up to 4 more for the star and high-score reveals.
	/// </summary>
	public virtual IEnumerator lightCandle ()
	{
		turnOffUI ();
		
		// Snapshot of the sources that exist now. Sources created later, such as the
		// PlayClipAtPoint ones below, are not in it.
		allAudioSources = GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		StopAllAudio();
		
		// Health fraction from 0 to 1. A full-health player gives 1, which removes the health term
		// from the score.
		this.health = Convert.ToSingle(playerScript.healthCur/playerScript.healthMax);
		// Marks the level as complete on the pause manager and ends the game on the player before
		// the values are read.
		pauserScript.levelComplete = true;
		playerScript.GameOver = true;

		this.livesUsed = Convert.ToInt32(playerScript.PlayerLives);
		
		this.LitTorches = BabyCandleLight.babyCandlesLit;
		this.glassCollected = StainedGlassCollect.glassCollected;
		this.mapfound = ChestOpenClose.MapFound;

		// mapfound is a boxed object, so it is compared with object.Equals. If it holds neither
		// true nor false, mapScore keeps its previous value.
		if(object.Equals(mapfound, true)) mapScore = mapValue;
		if(object.Equals(mapfound, false)) mapScore = 0;

		// Lowers the pause manager's music by 0.1 three times, 0.1 seconds apart, then stops it.
		pauserScript.audio.volume=pauserScript.audio.volume-0.1f;
		yield return new WaitForSeconds(0.1f);
		pauserScript.audio.volume=pauserScript.audio.volume-0.1f;
		yield return new WaitForSeconds(0.1f);
		pauserScript.audio.volume=pauserScript.audio.volume-0.1f;
		yield return new WaitForSeconds(0.1f);
		pauserScript.audio.Stop();
		
		AudioSource.PlayClipAtPoint(LevelCompleteAudio, new Vector3(0, 0, 0), 0.5f);

		MarkerParticle.Stop();
		CandleParticle.Play(); 
		startParticle.Play();

		animation.Play("Candle Idle L"); 
		
		yield return new WaitForSeconds(0.5f);
		animation.Play("Candle Celebration L"); 
		yield return new WaitForSeconds(1.0f);
		animation.Play("Candle Celebration R"); 
		yield return new WaitForSeconds(1.0f);

		animation.Play("Candle Idle R"); 
		yield return new WaitForSeconds(1f);

		// 9 is an int, but the divisor is a float because of health, so the division keeps
		// fractions. Example: 1 life used at full health gives 9/4 = 2.25 × 5000 = 11250. With 4
		// torches (8000), 10 glass (10000) and the map (15000) the total is 44250, which earns two
		// stars but not three. The cast to int truncates.
		GameScore = (int)( (9 / (3 + (livesUsed + (1 - health))) ) * livesValue + LitTorches*torchValue + glassCollected*glassValue + mapScore );

		uiClone = (GUITexture)UnityEngine.Object.Instantiate(uiBackground, new Vector3(0.5f, 0.5f, -30), Quaternion.identity);
		hintClone = (GUITexture)UnityEngine.Object.Instantiate(hintBackground, new Vector3(0.5f, 0.66f, -25), Quaternion.identity);
		hintClone.transform.localScale = new Vector3(0.63f, 0.37f, 1);
		
		UnityEngine.Object.Instantiate(HighScoreLabel);
		GUIText HighScoreDisplayUpdate;
		HighScoreDisplayUpdate = (GUIText)UnityEngine.Object.Instantiate(HighScoreDisplay);

		// Top row of stars: the best score saved before this run, drawn at z 22 so they sit above
		// the unchecked stars at z -20.
		if(PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ") >= oneStarScore)
			UnityEngine.Object.Instantiate(star, new Vector3(0.68f, 0.93f, 22), Quaternion.identity);
		if(PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ") >= twoStarScore)
			UnityEngine.Object.Instantiate(star, new Vector3(0.715f, 0.93f, 22), Quaternion.identity);
		if(PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ") >= threeStarScore)
			UnityEngine.Object.Instantiate(star, new Vector3(0.75f, 0.93f, 22), Quaternion.identity);


		// Empty star outlines for both rows, the top row at y 0.93 and the bottom row at y 0.77.
		UnityEngine.Object.Instantiate(starUnchecked, new Vector3(0.68f, 0.93f, -20), Quaternion.identity);
		UnityEngine.Object.Instantiate(starUnchecked, new Vector3(0.715f, 0.93f, -20), Quaternion.identity);
		UnityEngine.Object.Instantiate(starUnchecked, new Vector3(0.75f, 0.93f, -20), Quaternion.identity);
		UnityEngine.Object.Instantiate(starUnchecked, new Vector3(0.68f, 0.77f, -20), Quaternion.identity);
		UnityEngine.Object.Instantiate(starUnchecked, new Vector3(0.715f, 0.77f, -20), Quaternion.identity);
		UnityEngine.Object.Instantiate(starUnchecked, new Vector3(0.75f, 0.77f, -20), Quaternion.identity);

		UnityEngine.Object.Instantiate(ScoreLabel);
		// Texts are set on the referenced objects before cloning, so each clone shows the current
		// value.
		LivesDisplay.text = livesUsed.ToString();
		UnityEngine.Object.Instantiate(LivesLabel);
		UnityEngine.Object.Instantiate(LivesDisplay);
		TorchDisplay.text = LitTorches.ToString() + " / 10";
		UnityEngine.Object.Instantiate(TorchLabel);
		UnityEngine.Object.Instantiate(TorchDisplay);
		GlassDisplay.text = glassCollected.ToString() + " / 25";
		UnityEngine.Object.Instantiate(GlassLabel);
		UnityEngine.Object.Instantiate(GlassDisplay);
		// MapDisplay is given text here but is never cloned in this method.
		if(object.Equals(mapfound, true)) MapDisplay.text = "Found";
		if(object.Equals(mapfound, false)) MapDisplay.text = "Lost";

		// Lets Update start calling HandleInput. It still returns false until displayDone is set.
		gameOver = true;

		// Bottom row: this run's stars, revealed one by one with a sound. The first waits 3
		// seconds and each later one waits 1 second.
		if(GameScore >= oneStarScore)
		{
			yield return new WaitForSeconds(3);
			UnityEngine.Object.Instantiate(star, new Vector3(0.68f, 0.77f, 22), Quaternion.identity);
			AudioSource.PlayClipAtPoint(StarAudio, new Vector3(0, 0, 0), 0.7f);
		}
		if(GameScore >= twoStarScore)
		{
			yield return new WaitForSeconds(1);
			UnityEngine.Object.Instantiate(star, new Vector3(0.715f, 0.77f, 22), Quaternion.identity);
			AudioSource.PlayClipAtPoint(StarAudio, new Vector3(0, 0, 0), 0.7f);
		}
		if(GameScore >= threeStarScore)
		{
			yield return new WaitForSeconds(1);
			UnityEngine.Object.Instantiate(star, new Vector3(0.75f, 0.77f, 22), Quaternion.identity);
			AudioSource.PlayClipAtPoint(StarAudio, new Vector3(0, 0, 0), 0.7f);
		}
		// >= means a tie with the saved best also saves. A missing key reads as 0, so the first
		// finished run always saves its score, lives used and torch count.
		if(GameScore >= PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = "))
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + " - Score = ", GameScore);
			PlayerPrefs.SetInt(Application.loadedLevelName + " - Deaths = ", livesUsed);
			PlayerPrefs.SetInt(Application.loadedLevelName + " - Idols = ", LitTorches);
			HighScoreDisplay.text = string.Empty + GameScore;
			yield return new WaitForSeconds(1);
			UnityEngine.Object.Instantiate(newHighscore, new Vector3(0.3f, 0.7f, 21), Quaternion.identity);
			AudioSource.PlayClipAtPoint(highscoreAudio, new Vector3(0, 0, 0), 1.0f);
			// Replaces the best-score clone made earlier with a fresh one. The display's text
			// already holds the new score, so the clone shows it. The top-row stars are then
			// graded again on the saved value.
			UnityEngine.Object.Destroy(HighScoreDisplayUpdate);
			yield return new WaitForSeconds(0.5f);
			HighScoreDisplayUpdate = (GUIText)UnityEngine.Object.Instantiate(HighScoreDisplay);
			HighScoreDisplay.text = string.Empty + GameScore;
			if(PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ") >= oneStarScore)
				UnityEngine.Object.Instantiate(star, new Vector3(0.68f, 0.93f, 22), Quaternion.identity);
			if(PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ") >= twoStarScore)
				UnityEngine.Object.Instantiate(star, new Vector3(0.715f, 0.93f, 22), Quaternion.identity);
			if(PlayerPrefs.GetInt(Application.loadedLevelName + " - Score = ") >= threeStarScore)
				UnityEngine.Object.Instantiate(star, new Vector3(0.75f, 0.93f, 22), Quaternion.identity);
		}
		// Only after this wait does the menu appear and accept input.
		yield return new WaitForSeconds(1);
		displayDone = true; 
		CreateObjects();
	}

	/// <summary>
	/// Ignored once gameOver is set, so entering the trigger again after the results are showing
	/// does nothing.
	/// </summary>
	public virtual void OnTriggerEnter ( Collider hit  )
	{
		if(hit.gameObject.name == "Player" && gameOver == false)
			playerAtCandle = true;
	}

	public virtual void OnTriggerExit ( Collider hit  )
	{
		if(hit.gameObject.name == "Player")
			playerAtCandle = false;
	}
	
	/// <summary>
	/// Builds the title and a list of option texts from menuDescriptions, cloning guiTextObject as
	/// a template. It must run before HandleInput reads menuOptions.
	/// </summary>
	public virtual void CreateObjects ()
	{
		if(guiTextObject)
			guiTextClone = (GameObject)UnityEngine.Object.Instantiate(guiTextObject);
		
		if(guiTextClone)
		{
			menuTitleClone = (GameObject)UnityEngine.Object.Instantiate(guiTextClone, Vector3.zero, Quaternion.identity);
			menuTitleClone.gameObject.name = "GUITextObject(Clone): menuTitleClone";
			menuTitleClone.transform.position = new Vector3(0.50f, 0.35f, 21);
			menuTitleClone.guiText.text = "Candle Rescued!";
			menuTitleClone.transform.localScale = new Vector3(0.042f, 0.063f, 1.0f);
			menuTitleClone.guiText.color = Graycolor;
			menuTitleClone.SetActive(true);

		}
		backgroundTextureObjectClone = (GUITexture)UnityEngine.Object.Instantiate(backgroundTextureObject);
		backgroundTextureObjectClone.transform.position = new Vector3(0.50f, 0.22f, 1);
		backgroundTextureObjectClone.transform.localScale = new Vector3(0.35f, 0.27f, 1);
		
		// previousSelection starts at the last index and currentMenuSelection at 0, so the first
		// HandleInput pass that runs sees them differ and highlights option 0.
		numberOfOptions = menuDescriptions.Length;
		previousSelection = numberOfOptions-1;
		menuOptions = new GameObject[numberOfOptions];
		
		for(int i=0; i<numberOfOptions; i++)
		{ 
			menuOptions[i] = (GameObject)UnityEngine.Object.Instantiate(guiTextClone);
			menuOptions[i].gameObject.name = "GUITextObject(Clone): " + menuDescriptions[i];
			menuOptions[i].transform.position = new Vector3(xPos, yPos, 21);
			menuOptions[i].transform.localScale = new Vector3(xScale, yScale, zScale);
			menuOptions[i].guiText.text = menuDescriptions[i];
			menuOptions[i].guiText.color = Yellowcolor;
			menuOptions[i].SetActive(true);
			// Moves the position for the next option. xPos and yPos are fields, so a second call
			// continues from where the last one stopped.
			xPos += xOffset;
			yPos -= yOffset;	

		}
		// The template and its clone are hidden so they don't show as extra text. The option
		// clones made from them are activated explicitly above.
		guiTextObject.SetActive(false);
		guiTextClone.SetActive(false);
		
	}
	
	/// <summary>
	/// Destroys the menu objects and resets the pause state and selection before a level load.
	/// Time.timeScale is set back to 1 so the next scene does not start frozen.
	/// </summary>
	public virtual void CleanupObjects ()
	{
		foreach (GameObject go in menuOptions) Destroy(go);
		UnityEngine.Object.Destroy(backgroundTextureObjectClone);
		UnityEngine.Object.Destroy(menuTitleClone);
		UnityEngine.Object.Destroy(guiTextClone);
		UnityEngine.Object.Destroy(brightDisplay);
		
		Time.timeScale=1;
		paused = false;
		yPos=0.65f;		
		currentMenuSelection=0;
	}
	
	
	/// <summary>
	/// Called every frame once gameOver is true. It returns false until the results display is done
	/// and true while the menu is idle or moving. After a confirm it returns ConfirmSelection's
	/// result, which is true only for unknown option text.
	/// </summary>
	public virtual Boolean HandleInput ()
	{
		Boolean val=false;
		
		if(displayDone==true) //disable input until the results display is done processing;
		{
			
			
			// Each call lowers inputDelay by inputTimer, so inputTimer sets how quickly input is
			// accepted again.
			if(inputDelay>0) //prevents football-style spin through of menu items and repeated triggering of events
			{
				inputDelay-=inputTimer;
			}	
			
			else{
				
				float inputVertical =0;
				
				inputVertical = Input.GetAxis("Vertical");
				
				// Both the down arrow and a vertical axis below -0.8 move the selection to the next
				// index. The selection wraps at both ends.
				if(Input.GetKey(KeyCode.DownArrow) || inputVertical < -0.8f) //Scroll down the menu
				{
					if(currentMenuSelection < numberOfOptions-1)
						currentMenuSelection++;
					else //reset pointer to the top of the menu
						currentMenuSelection=0;
					
					
					// The 0.4 delay paces a held key or stick to about one step per delay period
					// instead of one step per frame.
					inputDelay=0.4f;
					audio.PlayOneShot(changeSelectionSFX);
					
				}
				else if(Input.GetKey(KeyCode.UpArrow) || inputVertical > 0.8f) //Scroll up the menu
				{
					if(currentMenuSelection > 0)
						currentMenuSelection--;
					else //reset pointer to the bottom of the menu
						currentMenuSelection=numberOfOptions-1;
					
					inputDelay=0.4f;
					audio.PlayOneShot(changeSelectionSFX);
					
				}
				// The confirm check runs even on a frame where the selection just moved. It
				// returns before the highlight is updated.
				if(Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Return)) //Make a selection
				{
					inputDelay=0.15f; //force and end to selection sounds
					
					val = ConfirmSelection();
					return val; //exit without further processing
				}
				
				//update gui to current selection
				if(previousSelection != currentMenuSelection)
				{
					//unhilight the last item
					menuOptions[previousSelection].guiText.color = Yellowcolor;
					// Restores the old option's normal scale and keeps it at z 21.
					menuOptions[previousSelection].transform.localScale = new Vector3(xScale, yScale, 1.0f);
					menuOptions[previousSelection].transform.position = new Vector3(menuOptions[previousSelection].transform.position.x, menuOptions[previousSelection].transform.position.y, 21);
					previousSelection=currentMenuSelection;
				}
				else{ //no selection currently made
					// Nothing changed, so the highlight is left as it is.
					val=true;
					return val;
				}
				
				//hilight current selection
				menuOptions[currentMenuSelection].guiText.color = Whitecolor;
				menuOptions[currentMenuSelection].transform.localScale = new Vector3(xScale * selectedScale, yScale * selectedScale, 1.0f);
				menuOptions[currentMenuSelection].transform.position = new Vector3(menuOptions[currentMenuSelection].transform.position.x, menuOptions[currentMenuSelection].transform.position.y, 21);
			} //end else block of inputDelay checking
			
			 val=true;
		
		} //end if displayDone==true block
		else
			val=false;
		return val;
	}
	
	/// <summary>
	/// Chooses the action from the selected option's visible text, so menuDescriptions entries must
	/// match these case labels exactly. If the option object is gone, "Continue" is assumed.
	/// </summary>
	public virtual Boolean ConfirmSelection ()
	{
		Boolean unknown=false;
		
		
		string menutext;
		if(menuOptions[currentMenuSelection])
			menutext = menuOptions[currentMenuSelection].guiText.text;
		else
			menutext = "Continue";
		
		
		switch(menutext)
		{
			
		case "Continue":
			
			print("CONTINUE WAS SELECTED");
			CleanupObjects();
			// The static glass counter keeps its value across scene loads, so each branch resets
			// it before loading.
			StainedGlassCollect.glassCollected=0;
			Application.LoadLevel(2);
			
			break;
			
		case "Replay":
			
			print("RESTART WAS SELECTED");
			CleanupObjects();
			StainedGlassCollect.glassCollected=0;
			glassCollected=0;
			Application.LoadLevel(Application.loadedLevel);
			
			break;
			
		case "Quit":
			
			print("QUIT WAS SELECTED");
			CleanupObjects();
			StainedGlassCollect.glassCollected=0;
			Application.LoadLevel("MainMenu");
			break;
			
		default:
			unknown=true;
			break;
			
		} //end switch block for menu option confirmation
		
		// True only when the text matched no case. In that case no cleanup or load happens.
		return unknown;
		
	}


	/// <summary>
	/// Scales all IMGUI drawing from the 640x400 layout to the current screen. For example,
	/// 1280x800 gives a scale of 2 on both axes.
	/// </summary>
	public virtual void OnGUI()
	{
	    GUI.skin = skin;
	    scale.x = Screen.width/originalWidth; // calculate hor scale
	    scale.y = Screen.height/originalHeight; // calculate vert scale
	    scale.z = 1;
	    GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
	}  

	/// <summary>
	/// Filled once by lightCandle just before StopAllAudio reads it. Calling StopAllAudio earlier
	/// would find it empty.
	/// </summary>
	private AudioSource[] allAudioSources;

	public virtual void StopAllAudio ()
	{
		foreach (AudioSource audioS in allAudioSources)
		{
			audioS.Stop();
		} 
	}
		
}
