/*
 * Runs the credits scene: it fades the camera in and hides the cursor. Jump, Escape, or the
 * stopCredits object entering this trigger returns to MainMenu.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Credits : MonoBehaviour
{
    Camera MainCamera;

    public GameObject stopCredits;

    // Use this for initialization
    public virtual void Start()
    {
        MainCamera = GameObject.FindWithTag("MainCamera").camera;
        MainCamera.SendMessage("fadeIn");
        Screen.showCursor = false;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Escape))
            StartCoroutine(loadMainMenu());
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject == stopCredits)
            StartCoroutine(loadMainMenu());
    }

    /// <summary>
    /// Fades out, waits two seconds so the fade can finish, stops this object's audio, then loads
    /// MainMenu.
    /// </summary>
    public virtual IEnumerator loadMainMenu()
    {
        MainCamera.SendMessage("fadeOut");
        yield return new WaitForSeconds(2);
        audio.Stop();
        Application.LoadLevel("MainMenu");
    }
}
