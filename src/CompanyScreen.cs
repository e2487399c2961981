/*
 * Shows a timed intro screen: it fades the camera in, hides the cursor and plays the attached
 * audio. After ten seconds it fades out and loads the next scene in build order. Jump or Escape
 * leads instead to the MainMenu scene.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class CompanyScreen : MonoBehaviour
{
    public AudioSource Music;
    Camera MainCamera;

    // Use this for initialization
    public virtual IEnumerator Start()
    {
        MainCamera = GameObject.FindWithTag("MainCamera").camera;
        MainCamera.SendMessage("fadeIn");
        Screen.showCursor = false;
        audio.Play();
        yield return new WaitForSeconds(10);
        StartCoroutine(loadNextLevel());
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Escape))
            StartCoroutine(loadMainMenu());
    }

    public virtual IEnumerator loadNextLevel()
    {
        MainCamera.SendMessage("fadeOut");
        // The two-second wait gives the camera fade time to run before the scene changes.
        yield return new WaitForSeconds(2);
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public virtual IEnumerator loadMainMenu()
    {
        MainCamera.SendMessage("fadeOut");
        yield return new WaitForSeconds(2);
        audio.Stop();
        Application.LoadLevel("MainMenu");
    }
}
