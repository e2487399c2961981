using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Must be a child of an object carrying BoatMove, an Animation and particle children set in the
/// inspector.
/// </summary>
[System.Serializable] //Make BoatStick script serializable
public class BoatStick : MonoBehaviour
{
    //Declare public variables to be accessible outside this script, in other words this script can be load with other scripts
    //gameObjects like Boat, Player and variables like Trigger will interact in some point of the gameplay.
    public GameObject smoke;
    public GameObject fire;
    public GameObject paddleWaterL;
    public GameObject paddleWaterR;
    public AudioSource boatEngineSound;
    
    //Create private variable of boolean type, conditional statement is going to be used with this variables
    //an two private gameObjects.
    private bool playerEnterTrigger;
    private GameObject player;
    private bool goFoward;

    //Special variable that allow to call properties by name no matter what the type of variable it's, in this case object type.
    private object playerScript;
    
    //Calling the Parent transform, means the attributes of the Boat
    //Also calling the Boat script to get data from it.
    private Transform boat;
    private BoatMove boatScript;
    
    //Constructor sets the default forward state
    public BoatStick()
    {   
        // goFoward is only set here, so the forward input is never blocked by it.
        goFoward = true;
    }
    
    //Start is called once at the beginning of the scene
    //The main function of this script is to move the boat, map the boat controls to the Player and
    //to manage its properties like enter the boat and move, and the functionality of the boat.
    public virtual void Start()
    {   
        //Grab the information from other 2 gameObjects, means take the Player Script into
        //PlayerScript and the BoatMove script.
        player = GameObject.Find("Player");

        //Access to get Player script
        playerScript = player.GetComponent("Player");

        //The transform is being grabbed from the parent, in this case is the Boat
        boat = transform.parent; 

        //BoatMove script of the Boat.
        boatScript = (BoatMove)boat.GetComponent("BoatMove");
    }
    
    //FixedUpdate it's the same as Update but is more reliable to control Physics functions
    public virtual void FixedUpdate()
    {   

        //Conditional if the player character is in the boat and the key it's pressed, then boatFoward function will activate.
        if(Input.GetButton("Burn") && playerEnterTrigger == true && goFoward == true)
        {
            //Start the coroutine that pushes the boat forward.
            StartCoroutine(boatFoward());

            //Manage the boat's particle
            smoke.particleSystem.emissionRate = 50f;
            // Emission is set every physics step while the button is held; releasing it drops the
            // rates to zero in the else branch.
            fire.particleSystem.emissionRate = 15f;
            
            //Conditional, if the boat's particle are not equal to null
            if (paddleWaterL != null && paddleWaterR != null)
            {   
                //Manage the boat's water particle
                paddleWaterL.particleSystem.emissionRate = 100f;
                // Only when both paddle objects are assigned; if either is missing the paddle
                // animation is not started either.
                paddleWaterR.particleSystem.emissionRate = 100f;

                //Paddle animation (the boat's paddle) turn on
                //The wrapMode it have options to manage the animation like repeat and clamp, in this case the animation it's looping (repeat)
                transform.parent.animation.wrapMode = WrapMode.Loop;   
                //Play the paddle animation.
                transform.parent.animation.Play();
            }
            //Conditional, boat sound engine it's not playing start boat's sound engine emmit.
            if(!audio.isPlaying)
                audio.Play();         
            
            //Keep the engine sound looping while the boat moves.
            audio.loop = true;
        }
        
        //Else, stop the paddle animation and the boat sound.
        else
        {   
            //Audio will stop looping when the boat is not driven.
            audio.loop = false;

            //When the boat is not driven, the boat will stop emiting smoke and steam and the particles in the paddle will stop emiting as well.
            smoke.particleSystem.emissionRate = 0f;
            // Smoke and fire are accessed without a null check, so both must be assigned.
            fire.particleSystem.emissionRate = 0f;
            if (paddleWaterL != null && paddleWaterR != null)
            {
                //Particle stop
                paddleWaterL.particleSystem.emissionRate = 0f;
                // ClampForever lets the running paddle cycle finish and hold its last frame
                // instead of stopping at once.
                paddleWaterR.particleSystem.emissionRate = 0f;
                
                //Paddle animation stop, from repeat to clamp (clamp, only once then stop)
                transform.parent.animation.wrapMode = WrapMode.ClampForever;
            }
        }
        
        //If player dies, the boat trigger wont be enable.
        if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "bIsDead"), true))
            playerEnterTrigger = false;

    }
    
    //OnTriggerEnter it's one of the main Unity OnTrigger() function used for interactions between the Boat and Player (collision).
    public virtual void OnTriggerEnter(Collider other)
    {   
        //Conditional if the player enter the trigger
        if(other.gameObject.name == "Player" && playerEnterTrigger == false)
        {   
            //Player entering the boat are being activated, player is going to be attached to the boat and the Player script
            //is told to use the max FOV (Field Of View).
            playerEnterTrigger = true;
            // Parenting the player to the trigger makes it ride along with the boat.
            other.transform.parent = transform;

            RuntimeServices.SetProperty(playerScript, "FOV_Max", true);
        }
    }
    
    //OnTriggerExit it's the opposite of OnTriggerEnter, in this case unattached the player from the boat and let the state to default.
    public virtual void OnTriggerExit(Collider other)
    {   

        // Pairs with the enter check, so only an exit after a real boarding restores FOV_Max.
        if(other.gameObject.name == "Player" && playerEnterTrigger == true)
        {   
            //Player character off the boat, trigger for the boat will be off and it wont be atached to the boat anymore.
            playerEnterTrigger = false;
            other.transform.parent = null;

            // If the player died while aboard, playerEnterTrigger was already cleared, so this
            // reset is skipped.
            RuntimeServices.SetProperty(playerScript, "FOV_Max", false);
        }
    }

    //Coroutine that pushes the boat forward after a short delay
    public virtual IEnumerator boatFoward() 
    {   
        //WaitForSeconds let the Coroutine to wait a certain amount of seconds before executing the code below it.
        yield return new WaitForSeconds(0.25f);
        
        //boatScript velocity will increment by 0.12f to move the boat
        boatScript.velocity.x += 0.12f;
    }
}
