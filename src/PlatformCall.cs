using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlatformCall : MonoBehaviour
{
    public GameObject platform; // this will be the platform the button is controlling 

    public string messageText1; // first half of message at the bottom of screen
    public string messageText2; // second half of message at the bottom of screen
    public GUIText message1; // first YELLOW text
    public GUIText message2; // second RED text
    public Texture keyboardButton;
    public Texture xboxButton;

    public AudioClip activeSound; // sound to play when candle is lit

    private GUIText Clone1; // text clone 1
    private GUIText Clone2; // text clone 2
    private GUITexture Clone3; // background clone
    private GUITexture Clone4; // intermediate background clone
    private GUITexture hintClone;

    private bool buttonPressed; // candle active
    private bool playerInTrigger; // true while the player is inside the trigger

    private Transform hint;

    public void Start()
    {
        // The child must be named exactly "Hint 3D", or Start fails; the hint stays hidden until
        // the player enters the trigger.
        hint = transform.FindChild("Hint 3D");
        hint.renderer.enabled = false;
    }

    public void Update()
    {
        // The call box's own object name picks the direction: "Call Box 1" sets Switch true, "Call
        // Box 2" sets it false, and any other name does nothing.
        if (playerInTrigger == true && Input.GetButton("Burn") && !buttonPressed )  // if platform hasn't been activated yet
            if (transform.name == "Call Box 1")
                StartCoroutine(platSwitch(true));
            else if (transform.name == "Call Box 2")
                StartCoroutine(platSwitch(false));
    }

    public void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "Player" && Clone1 == null) // this code makes it so only one set of the text appears EVER
        {
            playerInTrigger = true;
            hint.renderer.enabled = true;

            // The hint texture follows the player's keyboardInput flag, which is read at runtime
            // through dynamic.
            if (((dynamic)hit.GetComponent("Player")).keyboardInput == true)
                hint.renderer.material.mainTexture = keyboardButton;
            if (((dynamic)hit.GetComponent("Player")).keyboardInput == false)
                hint.renderer.material.mainTexture = xboxButton;
        }
    }

    /// <summary>
    /// buttonPressed stays true for 0.3 s, so holding Burn restarts this at most about three times
    /// a second instead of every frame.
    /// </summary>
    public IEnumerator platSwitch(bool switchIt)
    {
        buttonPressed = true;
        audio.PlayOneShot(activeSound);
        ((dynamic)platform.GetComponent("MovePlat")).Switch = switchIt; // this line refers directly to the close to open platform movement script

        yield return new WaitForSeconds(0.3f);

        buttonPressed = false;
    }

    /// <summary>
    /// Any collider leaving clears the state, not only the player.
    /// </summary>
    public void OnTriggerExit()
    {
        playerInTrigger = false;
        hint.renderer.enabled = false;

        Destroy(Clone1);
        Destroy(Clone2);
        Destroy(Clone3);
        Destroy(Clone4);
        Destroy(hintClone);
    }
}
