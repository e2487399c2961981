/*
 * Runs the pause menu. Each frame Update pushes the brightness value into the scene's ambient
 * light, and releasing Pause toggles the menu. Pausing freezes time, lowers the music, spawns the
 * menu texts and button icons, and starts WaitInput, which polls for restart, quit and brightness
 * keys until the game unpauses. OnGUI draws a brightness slider in a 640×400 layout scaled to the
 * screen. Unpausing restores time and volume and destroys the spawned clones.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class IngameMenu : MonoBehaviour
{	
	public bool paused = false;
	public GUIText pauseMenu1;
	public GUIText pauseMenu2;
	public GUIText pauseMenu3;
	public GUIText pauseMenu4;
	public GUIText candleDead1;
	public GUIText candleDead2;
	public GUITexture Controls1;
	public GUITexture Controls2;
	public GUITexture retryXbox;
	public GUITexture retryKey;
	public GUITexture restartXbox;
	public GUITexture restartKey;
	public GUITexture quitXbox;
	public GUITexture quitKey;
	public GUIText retry;//buttons
	public GUIText quit;
	private GUIText clone1;
	private GUIText clone2;
	private GUIText clone3;
	private GUIText clone4;
	private GUIText clone5;
	private GUIText clone6;
	private GUITexture buttonClone1;
	private GUITexture buttonClone2;
	private GUITexture buttonClone3;
	private GUITexture buttonClone4;
	private GUITexture buttonClone5;
	private GUITexture buttonClone6;
	public GUITexture uiBackground;
	private GUITexture uiClone;
	public GUITexture hintBackground;
	private GUITexture hintClone;
	
	private bool deadCandle = false;
	private float timer;
	/// <summary>
	/// Copied once in Start from the end-game menu's gameOver value. While it is true, releasing
	/// Pause cannot open the menu, though an open menu can still be closed.
	/// </summary>
	public bool levelComplete = false;
	private GameObject gameOverScript;
	private GameObject playerScript;
	private float curVolume;
	/// <summary>
	/// Gray level for the ambient light. The keys keep it within 1–60; the slider allows 0–60.
	/// </summary>
	private int brightness = 30;
	private Color32 ambientColor;
	public AudioClip musicNormal;
	public AudioClip musicNearDeath;
	public AudioClip atmosphericLevelSound;
	
	private float originalWidth = 640;
	private float originalHeight = 400;
	private Vector3 scale;
	
	void Start () {	
		var player = GameObject.Find("Player");
		gameOverScript = GameObject.Find("Candle End Game");
		// Read once through the UnityScript runtime's reflective property lookup, so later changes
		// to gameOver are not seen here.
		levelComplete = RuntimeServices.UnboxBoolean(UnityRuntimeServices.GetProperty(gameOverScript.GetComponent("script_endGameMenu"), "gameOver"));
		
		audio.clip = atmosphericLevelSound;
		// Volume captured before any pause; unpausing restores this value.
		curVolume = audio.volume;
		audio.Play();
	}
	
	void Update () {
		ambientColor = new Color32((byte)brightness, (byte)brightness, (byte)brightness, 255);
		RenderSettings.ambientLight = ambientColor;
		
		if (Input.GetButtonUp("Pause")){	
			if (!paused){
			//show pause menu		
				if (!levelComplete){			
					// timeScale 0 halts scaled time and physics, but Update, OnGUI and coroutines
					// that yield null keep running, so the menu still responds.
					Time.timeScale = 0;
					paused = true;
					audio.volume = 0.1f;
					//instantiates
					if (clone1 == null){
						// Destroyed objects compare equal to null under Unity's == operator, so
						// after an unpause this block builds the menu again.
						if (pauseMenu1)
							clone1 = Instantiate (pauseMenu1, new Vector3(0.5f,0.75f, 21), Quaternion.identity) as GUIText;
						// GUIText positions are viewport fractions, so (0.5, 0.75) is centred
						// three quarters of the way up the screen.
						clone1.transform.localScale = new Vector3(0.05f,0.07f, 21);
						clone1.guiText.text = "The candle is resting...";
					
						if (pauseMenu2)
							clone2 = Instantiate (pauseMenu2, new Vector3(0.5f,0.6f, 21), Quaternion.identity) as GUIText;
						clone2.guiText.text = "Continue";
			
						if (retry)
							clone3 = Instantiate (retry, new Vector3(0.5f,0.53f, 21), Quaternion.identity) as GUIText;
						clone3.guiText.text = "Restart";

						if (pauseMenu3)
							clone4 = Instantiate (pauseMenu3, new Vector3(0.5f,0.46f, 21), Quaternion.identity) as GUIText;
						clone4.guiText.text = "Quit";
					
						//hintboard
						if (hintBackground)
							hintClone = Instantiate (hintBackground, new Vector3(0.5f,0.61f, 20), Quaternion.identity) as GUITexture;
						hintClone.transform.localScale = new Vector3(0.55f,0.46f, 1);
					
						//buttons
						if (Controls1)
							buttonClone1 = Instantiate (Controls1, new Vector3(0.34f,0.605f, 21), Quaternion.identity) as GUITexture;
					
						if (Controls2)
							buttonClone2 = Instantiate (Controls2, new Vector3(0.66f,0.605f, 21), Quaternion.identity) as GUITexture;
					
						
						if (retryXbox)
							buttonClone3 = Instantiate (restartXbox, new Vector3(0.37f,0.535f, 21), Quaternion.identity) as GUITexture;
					
						if (retryKey)
							buttonClone4 = Instantiate (restartKey, new Vector3(0.66f,0.535f, 21), Quaternion.identity) as GUITexture;
					
					
						if (quitXbox)
							buttonClone5 = Instantiate (quitXbox, new Vector3(0.38f,0.465f, 21), Quaternion.identity) as GUITexture;
					
						if (quitKey)
							buttonClone6 = Instantiate (quitKey, new Vector3(0.62f,0.465f, 21), Quaternion.identity) as GUITexture;
					}
					 	
					// The coroutine checks paused each frame, so it ends on its own the frame
					// after unpausing.
					StartCoroutine(WaitInput("Shoot"));
					
					uiClone = GameObject.Instantiate(uiBackground) as GUITexture;
				}
			//unpause
			}else{
				paused = false;
				Time.timeScale = 1;
				audio.volume = curVolume;
				Destroy(clone1);
				Destroy(clone2);
				Destroy(clone3);
				Destroy(clone4);
				
				Destroy(buttonClone1);
				Destroy(buttonClone2);
				Destroy(buttonClone3);
				Destroy(buttonClone4);
				Destroy(buttonClone5);
				Destroy(buttonClone6);
				
				Destroy(uiClone);
				Destroy(hintClone);
			}				
		}
	}
	
	/// <summary>
	/// Resumes once per frame while paused, because yield return null is frame-based even at
	/// timeScale 0. Jump reloads the current scene and Shoot loads scene index 0; each first sets
	/// timeScale back to 1, since that value persists across scene loads. Otherwise, holding Move
	/// Right or Move Left steps brightness by 1 per frame. Right acts only while brightness is 59
	/// or less, so it tops out at 60; Left acts only while it is above 1, so it bottoms out at 1.
	/// </summary>
	IEnumerator WaitInput(String key)
	{
		while (paused)
		{
			if (Input.GetButton("Jump")){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}else
			
			if (Input.GetButton("Shoot")){
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}  else
			
			if (Input.GetButton("Move Right") && brightness <= 59){
				brightness++;
			}else{
				if (Input.GetButton("Move Left") && brightness > 1)
					brightness--;
			}
			yield return null;
		}
	}
	
	void OnGUI(){
		// Maps the 640×400 layout to the screen. On 1280×800 the scale is (2,2), so the slider at
		// (270,230,100,25) draws at (540,460) and is 200 wide.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z= 1;
		var svMat = GUI.matrix; 
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		// The int cast truncates the slider value, so 30.7 becomes 30.
		if (paused == true)
			brightness = (int)GUI.HorizontalSlider(new Rect(270,230,100,25), brightness, 0, 60);
		
		GUI.matrix = svMat;
	}
}
