/*
 * Each menu item swaps between cWhite and cYellow on hover. A click either quits (isQuit) or fades
 * the camera, mutes the audio, waits 2 s and loads scene index 1. The Enter button starts the same
 * load, and Pause quits.
 */
using UnityEngine;
using System.Collections;


public class MainMenu : MonoBehaviour {
		private IEnumerator fadeOutAndLoadLevel(float seconds)
	{
		// SendMessage needs a fadeOut method on a component of the MainCamera object.
		MainCamera.SendMessage("fadeOut");
		audio.volume = 0;
		yield return new WaitForSeconds(seconds);
		Application.LoadLevel(1);
	}
	
	public Color cYellow;
	public Color cWhite;
	public bool isQuit;
	
	public Camera MainCamera;
	
	
	// Use this for initialization
	void Start () {
		
		Screen.showCursor = true;
		
	}

	
	void OnMouseEnter () 
	{
	 	renderer.material.color = cWhite;
	}
	  
	void OnMouseExit () 
	{
		  renderer.material.color = cYellow;
	}
	
	void OnMouseDown () 
	{
		if (isQuit == true)
		{
			Application.Quit();
		}
		else
		{
			StartCoroutine(fadeOutAndLoadLevel(2));
			Screen.showCursor = false;
		}
	}
	
		void Update () 
	{	
		if(Input.GetButtonDown("Enter"))
		{
			StartCoroutine(fadeOutAndLoadLevel(2));
			Screen.showCursor = false;
		}
		// GetButton is true on every frame the button is held, not only the first.
		if(Input.GetButton("Pause"))
		{
			Application.Quit();
		}
	}

}
