using UnityEngine;

/// <summary>
/// Pause screen for a level. It freezes play with Time.timeScale, builds one GUIText per
/// menuDescriptions entry, and drives the ambient light from the brightness value while the scene
/// runs.
/// </summary>
public class script_mainMenu : MonoBehaviour 
{
    public Color Yellowcolor, Whitecolor;
    public string[] menuDescriptions;
    private GameObject[] menuOptions;   
    public GameObject guiTextObject;

    public int currentMenuSelection;        //integer for the current menu option pointed at
    public AudioClip changeSelectionSFX;    //audio clip played when changing the current menu selection
    public AudioClip confirmSelectionSFX;   //audio clip played when confirming the current menu selection
	
    //float values for help menu GUIText scale and positioning
	private float xPos = 0.5f, yPos = 0.65f, yOffset = .05f, xScale = .05f, yScale = .06f, zScale = 1.0f, selectedScale = 1.0f, inputDelay = 0.05f;
    // Knob brightness variables
	private float brightness = 40;
    private float currentDisplayTimer, maxDisplayTimer;     //display timers used upon intially showing the menu

    private GameObject guiTextClone;                //cloned GUIText object.  used to display the menu text
    private GameObject menuTitleClone;              //GameObject presenting the title of the menu
    private Vector3[] helpMenuItemPositions;        //array of positions used to offset the scale of the goals within

    private float helpMenuXOffset;                  //horizontal offset for scale of text
    private float helpMenuYOffset;                  //vertical offset for scale of text

    public GUITexture backgroundTextureObject;          //GUI object for showing the background of the menu
    private GUITexture backgroundTextureObjectClone;    //clone of the above object for display

    private GameObject sceneManager;
    private float xOffset;                      //horizontal offset for centering the GUIText object
    public float inputTimer;                    //timer for input cooldown
    //variables used to keep track of menu options and current options selected
    private int numberOfOptions, previousSelection;
    private bool paused;
    public bool levelComplete;

    private float originalWidth = 640; // define here the original resolution
	private float originalHeight = 400;

    Color32 ambientColor;
    private Vector3 scale;

    public float brightnesshighest = 80.0f;

    private GameObject gameOverScript;
    private float curVolume;

    /// <summary>
    /// An active object named "Candle End Game" with a script_endGameMenu component must exist, because
    /// Update reads it every frame. The starting volume is kept so CleanupObjects can restore it.
    /// </summary>
    void Start()
	{
        gameOverScript = GameObject.Find("Candle End Game");
        levelComplete = gameOverScript.GetComponent<script_endGameMenu>().gameOver;
        curVolume = audio.volume;
		audio.Play();
	}

    //  Update the brightness
	void Update()
	{
		// Update the brightness
        ambientColor = new Color(brightness / 255f, brightness / 255f, brightness / 255f, 255f);
		// Ambient light is rewritten every frame, so slider or key changes show at once. For
		// example, brightness 40 gives 40/255, about 0.157 per channel.
		RenderSettings.ambientLight = ambientColor;
        // Refreshed each frame so the pause key stops working once the level is over.
        levelComplete = gameOverScript.GetComponent<script_endGameMenu>().gameOver;
        HandleInput();
	}



    //  This function creates the menu objects, namely the text, the color, and the overall box
    void CreateObjects(){
        if (guiTextObject){
            guiTextClone = Instantiate(guiTextObject) as GameObject;
        }
        if (guiTextClone){
            menuTitleClone = Instantiate(guiTextClone, Vector3.zero, Quaternion.identity) as GameObject;
            menuTitleClone.gameObject.name = "GUITextObject(Clone): " + "menuTitleClone";        
            menuTitleClone.transform.position = new Vector3(.50f, .75f, 1.0f);
            menuTitleClone.guiText.text = "The Candle is Resting...";
            menuTitleClone.transform.localScale = new Vector3(.05f, .07f, 1.0f);
            menuTitleClone.guiText.color = Whitecolor;
            menuTitleClone.SetActive(true);
        }

        backgroundTextureObjectClone = Instantiate(backgroundTextureObject) as GUITexture;
        backgroundTextureObjectClone.transform.position = new Vector3(.5f, .61f, .5f);
        backgroundTextureObjectClone.transform.localScale = new Vector3(.55f, .46f, 1.0f);

        numberOfOptions = menuDescriptions.Length;
        // Starting at the last index makes the first paused frame see a change from selection 0
        // and highlight it.
        previousSelection = numberOfOptions - 1;
        menuOptions = new GameObject[numberOfOptions];

        // Each option sits one yOffset below the last: 0.65, 0.60, 0.55 for three entries.
        for (int i = 0; i < numberOfOptions; i++){
            menuOptions[i] = Instantiate(guiTextClone, Vector3.zero, Quaternion.identity) as GameObject;
            menuOptions[i].gameObject.name = "GUITextObject(Clone): " + menuDescriptions[i];
            menuOptions[i].transform.position = new Vector3(xPos, yPos, 2.0f);
            menuOptions[i].transform.localScale = new Vector3(xScale, yScale, zScale);
            menuOptions[i].guiText.text = menuDescriptions[i];
            menuOptions[i].guiText.color = Yellowcolor;
            menuOptions[i].SetActive(true);
            xPos += xOffset;
            yPos -= yOffset;
        }

        // The template and its clone only serve as sources for the instances, so both are hidden.
        // The clone is kept so cleanup can destroy it.
        guiTextObject.SetActive(false);
        guiTextClone.SetActive(false);
    }

    //	this function cleans up the menu objects and prepares the game to continue
    public void CleanupObjects(){
        foreach(GameObject menuOption in menuOptions){
        	Destroy(menuOption);
        }
        Destroy(backgroundTextureObjectClone.gameObject);
        Destroy(menuTitleClone);
        
        Destroy(guiTextClone);
        // Undoes the timeScale of 0 set on pausing. Scene loads after this then start at normal
        // speed.
        Time.timeScale = 1.0f;
        paused = false;
        // The build loop moves yPos down, so it is reset here or the next pause would stack the
        // options lower.
        yPos = 0.65f;
        currentMenuSelection = 0;
        audio.volume = curVolume;
    }

	//responds to player input for pausing and navigating the menu
	bool HandleInput(){   
        if(Input.GetButtonDown("Pause") && !levelComplete){
            if(!paused){
                CreateObjects();
                       
                // Update still runs at timeScale 0, so menu input keeps working while play is
                // frozen.
                Time.timeScale = 0;
                paused = true;  
            }else{
                CleanupObjects();
                paused = false;
            }
        }
        //are we actually supposed to be processing input?
        if(paused){
            // inputTimer comes off once per frame, so the delay is counted in frames: 0.15 with
            // inputTimer 0.05 lasts three frames. This stops a held stick from skipping several
            // options.
            if (inputDelay > 0){
            	inputDelay -= inputTimer;  
        	}else{
            	float vertical = Input.GetAxis("Vertical");
            	float horizontal = Input.GetAxis("Horizontal");
            	//if we are, what specific options are we trying to access
            	if (Input.GetKeyDown(KeyCode.DownArrow) || vertical < -0.8f){
            	   	if(currentMenuSelection < numberOfOptions-1){
                		currentMenuSelection += 1;
                	}else  {
                		currentMenuSelection = 0;
                	}
                	inputDelay = 0.15f;
                    audio.PlayOneShot(changeSelectionSFX);
            	}else if (Input.GetKeyDown(KeyCode.UpArrow) || vertical > 0.8f){
                	if(currentMenuSelection > 0 ){
                		currentMenuSelection -= 1;
                	}else {
                		currentMenuSelection = numberOfOptions-1;
                	}
                	inputDelay = 0.15f;
                    audio.PlayOneShot(changeSelectionSFX);
            	}
                //adjust the brightness while its option is selected
                if (menuDescriptions[currentMenuSelection] == "Brightness"){
                    if ((Input.GetButton("Move Right") || horizontal > 0.8f) && brightness < brightnesshighest){
                        brightness += 1;
                        if (!audio.isPlaying){audio.PlayOneShot(changeSelectionSFX);}
                    }else if (Input.GetButton("Move Left") || horizontal < -0.8f){
                        if(brightness > 1){
                            brightness -= 1;
                            if (!audio.isPlaying){audio.PlayOneShot(changeSelectionSFX);}
                        }
                    }
                }
            }
        	// Confirm is checked even while the delay is running.
        	if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Return)){
            	audio.PlayOneShot(confirmSelectionSFX);
            	inputDelay = 0.15f;
            	return ConfirmSelection();
        	}
        	else if (previousSelection != currentMenuSelection){
            	menuOptions[previousSelection].guiText.color = Yellowcolor;
            	menuOptions[previousSelection].transform.localScale = new Vector3 (xScale, yScale, 1.0f);
                menuOptions[previousSelection].transform.position = new Vector3(menuOptions[previousSelection].transform.position.x, menuOptions[previousSelection].transform.position.y, 2.0f);
            	previousSelection = currentMenuSelection;
        	}else{    
            		return true;
        	}
        	menuOptions[currentMenuSelection].guiText.color = Whitecolor;
        	// With selectedScale 1 the highlighted item keeps the 0.05 by 0.06 of the others.
        	menuOptions[currentMenuSelection].transform.localScale = new Vector3 (xScale*selectedScale, yScale*selectedScale, 1.0f);
        	menuOptions[currentMenuSelection].transform.position = new Vector3 (menuOptions[currentMenuSelection].transform.position.x, menuOptions[currentMenuSelection].transform.position.y, 1.5f);
        } 
        return true;   
    }   
    //	this function carries out the currently selected menu option
    bool ConfirmSelection(){
    	string selectedOption;
        // A destroyed Unity object tests false, in which case Continue is used.
        if (menuOptions[currentMenuSelection]){
            selectedOption = menuOptions[currentMenuSelection].guiText.text;
        }else{
            //in the case that the menuOptions wasn't instantiated
            selectedOption = "Continue";
        }
    	switch (selectedOption){
    		case "Continue":
    			print ("CONTINUE WAS SELECTED");
                CleanupObjects();
    			return false;
    		case "Restart":
    			print ("RESTART WAS SELECTED");
                
                // Cleanup runs before loading so the reloaded scene does not start with timeScale
                // 0.
                CleanupObjects();
                Application.LoadLevel(Application.loadedLevel);
                return false;
		    case "Quit":
                print ("QUIT WAS SELECTED");
                CleanupObjects();
                Application.LoadLevel("MainMenu");
		        return false;
       }
       return true;
    }

    //Displays the brightness slider
    void OnGUI(){ 
        // Lays out the GUI for 640x400 and scales it to the screen. On 1280x800 the factor is 2,
        // so the slider rect (270,220,100,25) covers (540,440,200,50).
        scale.x = Screen.width / originalWidth; // calculate hor scale 
        scale.y = Screen.height / originalHeight; // this one is vertical 
        scale.z = 1;
       
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        if(paused){
            string textfieldString = brightness.ToString();
            // The slider allows 0 to brightnesshighest. Key adjustment stops at 1.
            brightness = GUI.HorizontalSlider(new Rect(270, 220, 100, 25), brightness, 0, brightnesshighest);
            GUI.Label(new Rect(270 + 104, 220 - 5, 25, 25), textfieldString); 
         }
    }
} 
