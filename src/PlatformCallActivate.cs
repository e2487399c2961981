using UnityEngine;

[System.Serializable]
public class PlatformCallActivate : MonoBehaviour
{
    public GameObject platform; // this will be the platform the button is controlling 

    public string messageText1; // first half of message at the bottom of screen
    public string messageText2; // second half of message at the bottom of screen
    public GUIText message1; // first YELLOW text
    public GUIText message2; // second RED text
    public Texture keyboardButton;
    public Texture xboxButton;

    public AudioClip activeSound; // sound to play when candle is lit


    private GameObject player;
    private dynamic playerScript;
    private float originalSpeed;
    private GUIText Clone1; // text clone 1
    private GUIText Clone2; // text clone 2
    private GUITexture Clone3; // background clone
    private GUITexture Clone4; // intermediate background clone
    private GUITexture hintClone;

    private bool buttonPressed; // candle active

    private Transform hint;

    private bool inTrigger;
    private dynamic platformScript;


    public void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
        hint = transform.FindChild("Hint 3D");
        hint.renderer.enabled = false;

        // The platform's own speed is stored, then zeroed so it holds still until activated; Burn
        // restores the stored value.
        originalSpeed = ((MovePlatTurnOn)platform.GetComponent(typeof(MovePlatTurnOn))).Speed;

        ((MovePlatTurnOn)platform.GetComponent(typeof(MovePlatTurnOn))).Speed = 0;
        platformScript = ((MovePlatTurnOn)platform.GetComponent(typeof(MovePlatTurnOn)));
    }

    public void Update()
    {
        // The hint is refreshed every frame while the player is inside, so a change of input
        // device swaps the texture live.
        if (inTrigger == true && !buttonPressed)
        {
            hint.renderer.enabled = true;

            if (playerScript.keyboardInput == true)
                hint.renderer.material.mainTexture = keyboardButton;
            if (playerScript.keyboardInput == false)
                hint.renderer.material.mainTexture = xboxButton;
        }

        // buttonPressed is never cleared here, so a call box activates its platform once; after
        // that neither the hint nor Burn does anything.
        if (inTrigger == true && Input.GetButton("Burn") && !buttonPressed) 
        {
            buttonPressed = true;
            hint.renderer.enabled = false;
            audio.PlayOneShot(activeSound);
            platformScript.Speed = originalSpeed;
            platformScript.platformActivated = true;
        }

    }

    public void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "Player")
            inTrigger = true;
    }

    /// <summary>
    /// Any collider leaving clears inTrigger and hides the hint, not only the player.
    /// </summary>
    public void OnTriggerExit()
    {
        inTrigger = false;
        hint.renderer.enabled = false;

        Destroy(Clone1);
        Destroy(Clone2);
        Destroy(Clone3);
        Destroy(Clone4);
        Destroy(hintClone);
    }
}
