/*
 * A splash screen that fades in and hides the cursor. After three seconds it fades out and loads
 * the next scene by build index, while Jump or Escape instead fades out and loads MainMenu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UnityLogoScreen : MonoBehaviour {
	private Camera MainCamera;



	IEnumerator Start () {
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		MainCamera.SendMessage("fadeIn");
		Screen.showCursor = false;
		yield return new WaitForSeconds (3);
		StartCoroutine(loadNextLevel ());
	}

	void Update () {
		// GetButtonDown and GetKeyDown fire only on the frame of the press, so holding the key
		// does not repeat it.
		if(Input.GetButtonDown("Jump") || Input.GetKeyDown (KeyCode.Escape))
			StartCoroutine(loadMainMenu ());
	}

	public IEnumerator loadNextLevel(){
		MainCamera.SendMessage("fadeOut");
		yield return new WaitForSeconds (2);
		Application.LoadLevel (Application.loadedLevel+1); 
	}
	
	public IEnumerator loadMainMenu(){
		MainCamera.SendMessage("fadeOut");
		yield return new WaitForSeconds (2);
		Application.LoadLevel ("MainMenu"); 
	}
}
