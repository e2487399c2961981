using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Calls to Player, CameraAttributes and BalloonMove go through the late-bound runtime services by
/// name, so a renamed property only fails when it runs.
/// </summary>
[System.Serializable] //Make BalloonStick script serializable
public class BalloonStick : MonoBehaviour
{
    //Public variables calls
    public Light balLight;
    public AudioClip CandleBurn;
    
    //Private variables
    private bool playerEnterTrigger;
    /// <summary>
    /// Found by the exact name "Player"; with no such object, Start throws on the GetComponent
    /// call.
    /// </summary>
    private GameObject player;
    private bool goUp;
    private bool animtionPlayed;

    //"object" data type allow to take the data from other scripts by property name.
    private object playerScript;
    /// <summary>
    /// Must sit on the parent of this trigger, since Start reads it from transform.parent and
    /// FixedUpdate changes its velocity each step.
    /// </summary>
    private BalloonMove balloonScript;

    //Transform, shortcut form of "transform.parent" in "Start()"
    private Transform balloon;

    //Camera control when encounter with the trigger
    private Camera MainCamera;
    private object camMainScript;
    private float camSpeed;
    /// <summary>
    /// Restored on exit instead of camSpeed, so leaving the balloon always sets smoothTime to 0.2
    /// whatever the camera held at Start.
    /// </summary>
    private float camSpeedTemp; //Call it temporary speed because this variable is to change the camSpeed

    //Start is called once at the beginning of the scene
    //The main function of this script is to control the speed and behavior of the Environment Object: "Balloon(Clone)".
    public virtual void Start()
    {
        //Find object called "Player" and grab all the data inside it
        player = GameObject.Find("Player");
        
        //Take the data from Player script and asign it to "playerScript"
        playerScript = player.GetComponent("Player");

        //Get the parent transform
        balloon = transform.parent;

        //Take data from other script, in this case BalloonMove
        balloonScript = (BalloonMove)balloon.GetComponent("BalloonMove");

        //FindWithTag function allows to find something with a specific tag
        MainCamera = GameObject.FindWithTag("MainCamera").camera;
        
        //Get the CameraAttributes data for MainCamera
        camMainScript = MainCamera.GetComponent("CameraAttributes");

        //Grab the "smoothTime" property from the variable camMainScript into Single type variable "camSpeed"
        camSpeed = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(camMainScript, "smoothTime"));

        //Constant value that can reset the "camSpeed" to default every time player exits the trigger
        camSpeedTemp = 0.2f;
    }
    
    //FixedUpdate() still used 'Update()'frame, but Update() frame is dependent upon the local machine's CPU and 
    //FixedUpdate() is more reliable and constant because it use the same frame regardless.
    public virtual void FixedUpdate()
    {

        //If the player press and hold a specific key, it will trigger balloonUp() function.
        if(Input.GetButton("Burn") && playerEnterTrigger == true)
            balloonUp();  
        
        //If the velocity in Y-axis is not greater than 0 AND the Balloon animation's normalized time is not negative,
        //the Balloon animation will start playing the "Balloon Pulse" animation again.
        if(balloonScript.velocity.y <= 0 && transform.parent.animation["Balloon Pulse"].normalizedTime >= 0)
        {   
            // Rewinding to 0 only after the reversed clip makes the pulse start over from its
            // first frame once the balloon stops rising, then play on.
            if(transform.parent.animation["Balloon Pulse"].speed < 0)
                transform.parent.animation["Balloon Pulse"].normalizedTime = 0;
            transform.parent.animation.Play("Balloon Pulse");
            transform.parent.animation["Balloon Pulse"].speed = 1;
            // The 0.1 second crossfade blends out of the reversed clip that the rising branch may
            // have left playing.
            transform.parent.animation.CrossFade("Balloon Pulse", 0.1f);
        }
        
        //Conditional, if the velocity in Y-axis is greater than 0 the Balloon animation will start playing the "Balloon Pulse" animation
        //as well but in reverse and the speed will be a constant value: -1.
        else if(balloonScript.velocity.y > 0)
        {
            // No rewind here; with speed -1 the clip runs backward from its current time while the
            // balloon keeps rising.
            transform.parent.animation.Play("Balloon Pulse");
            transform.parent.animation["Balloon Pulse"].speed = -1f;
            transform.parent.animation.CrossFade("Balloon Pulse", 0.1f);
        }
        
        //Conditional, if the "bIsDead" property is equal to true then the Balloon's light component will turn off.
        if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "bIsDead"), true))
            balLight.light.enabled = false;

    }
    
    //OnTriggerEnter() is a built-in unity collider interaction between objects, in this case
    //Player can enter the Balloon Trigger on the Balloon's Bowl. This will make player's character to ride in the balloon and be able
    //to use it.
    public virtual void OnTriggerEnter(Collider other)
    {  
        //Conditional statement if player enters the balloon's trigger, with a boolean variable set to true.
        if(other.gameObject.name == "Player" && playerEnterTrigger == false)
        {   
            //Variable boolean will be set to true and the Transform is set to be the parent of Player character (attach the character to the balloon)
            playerEnterTrigger = true;
            // Parenting the player to the trigger makes the rider move with the balloon with no
            // per-frame position copying.
            other.transform.parent = transform;
            
            //Activate balloon's light component.
            balLight.light.enabled = true;

            //Set the Player script's CanMove variable to true.
            RuntimeServices.SetProperty(playerScript, "CanMove", true);

            //Enter the balloon and change the camera smooth time to this value.
            RuntimeServices.SetProperty(camMainScript, "smoothTime", 0.5f);
        }   
    }

    //OnTriggerExit is the opposite of OnTriggerEnter().
    //When player is out of the balloon and exit the trigger, the camera speed will reset to default value.
    //Also player get deatached from the Balloon.
    public virtual void OnTriggerExit(Collider other)
    {

        // The playerEnterTrigger check pairs each exit with an earlier enter, so a stray exit
        // never resets CanMove or the camera.
        if(other.gameObject.name == "Player" && playerEnterTrigger == true)
        {
            //Variable of playerEnterTrigger will be set to false.
            playerEnterTrigger = false;
            
            //The Balloon's light component will turn off.
            balLight.light.enabled = false;
            
            //Player will not be atached to the Balloon anymore.
            other.transform.parent = null;
            
            //Player character cannot move because is out of the balloon.
            RuntimeServices.SetProperty(playerScript, "CanMove", false);

            //Camera will change the smooth time to its default value.
            RuntimeServices.SetProperty(camMainScript, "smoothTime", camSpeedTemp);
        }
    }

    //balloonUp() function is trigger everytime the key is pressed in FixedUpdate()
    //This make the ballon to go up
    public virtual void balloonUp()
    {   
        //Balloon goes up by the increment of 0.4f (Y-axis)
        balloonScript.velocity.y += 0.4f;
        
        //Conditional, if the "DamageParticleSystem" inside the player is not playing 
        if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(playerScript, "DamageParticleSystem"), "isPlaying")))
        {
            //Play the player's particle system and "CandleBurn" sound at the same time.
            UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(playerScript, "DamageParticleSystem"), "Play", new object[0], typeof(MonoBehaviour));
            // Played at half volume and only when the particle system was idle, so holding the
            // button does not stack a new sound every step.
            audio.PlayOneShot(CandleBurn, 0.5f);
        }

    }
}
