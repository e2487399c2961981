/*
 * Pause menu built with immediate-mode GUI. Update ties ambient light to brightness every frame
 * and toggles pause on Pause release, but only while levelComplete is false. While paused, OnGUI
 * draws Continue, Restart and Quit buttons plus a brightness slider in a 640×400 layout scaled to
 * the screen. Continue undoes the pause exactly as the Pause button does; Restart and Quit reset
 * the timescale before loading a scene.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class IngameMenuNEW : MonoBehaviour
{
	public bool paused = false;

	public Texture xboxButton;
	
	public GUISkin customSkin;
	
	string[] menu_Ids = new string[] { "Continue", "Restart", "Quit"};
	int current_menu_option=0;
	
	public GUITexture uiBackground;
	private GUITexture uiClone;
	public GUITexture hintBackground;
	private GUITexture hintClone;
	
	private bool deadCandle = false;
	private float timer;
	public bool levelComplete = false;
	private GameObject gameOverScript;
	private GameObject playerScript;
	private float curVolume;
	private int brightness = 30;
	private Color32 ambientColor;
	
	private float originalWidth = 640;
	private float originalHeight = 400;
	private Vector3 scale;
	
	void Start () {	
		var player = GameObject.Find("Player");
		gameOverScript = GameObject.Find("Candle End Game");
		// Read once at start. The toggle in Update only works while this is false, both for
		// opening and for closing the menu.
		levelComplete = RuntimeServices.UnboxBoolean(UnityRuntimeServices.GetProperty(gameOverScript.GetComponent("script_endGameMenu"), "gameOver"));
	}
	
	void OnGUI(){
		GUI.skin = customSkin;
		GUI.skin.button.fontSize = 15;

		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z= 1;
		
		GUI.SetNextControlName("Continue");
		// Drawn before the scale matrix is set and outside the paused check, so this textured
		// button always shows at unscaled pixel (270,150).
		GUI.Button (new Rect (270,150,100,25), xboxButton);
		
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if (paused == true){
			
			if (GUI.Button (new Rect (270,150,100,25), "Continue")){
				paused = false;
				Time.timeScale = 1;
				audio.volume = curVolume;
				Destroy(uiClone);
			}
			
			if (GUI.Button (new Rect (270,175,100,25), "Restart")){
				Time.timeScale = 1;
				// timeScale is restored first because it survives the scene load; the reloaded
				// scene would otherwise start frozen.
				Application.LoadLevel(Application.loadedLevel);
				Destroy(uiClone);
			}
			
			if (GUI.Button (new Rect (270,200,100,25), "Quit")){
				Time.timeScale = 1;
				Application.LoadLevel(0);
				Destroy(uiClone);
			}
			
			brightness = (int)GUI.HorizontalSlider(new Rect(270,230,100,25), brightness, 0, 60);
			
			// OnGUI runs once per GUI event, often several times a frame, so a held key can step
			// brightness more than once per frame.
			if (Input.GetButton("Move Right") && brightness <= 59){
				brightness++;
			}else{
				if (Input.GetButton("Move Left") && brightness > 1)
					brightness--;
			}
		}
		
		GUI.matrix = svMat;
	}
	
	void Update () {
		ambientColor = new Color32((byte)brightness, (byte)brightness, (byte)brightness, 255);
		RenderSettings.ambientLight = ambientColor;
		
		if (Input.GetButtonUp("Pause") && !levelComplete){	
			if (!paused){
			//show pause menu		
				Time.timeScale = 0;
				paused = true;
				// Lowered on pause; both unpause paths restore the volume kept here.
				curVolume = audio.volume;
				audio.volume = 0.1f;
				
				uiClone = GameObject.Instantiate(uiBackground) as GUITexture;
			//unpause
			}else{
				paused = false;
				Time.timeScale = 1;
				audio.volume = curVolume;
				Destroy(uiClone);

			}				
		}
	}
}
