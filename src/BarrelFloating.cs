using UnityEngine;

/// <summary>
/// Needs a parent with a Rigidbody; every velocity change here goes to transform.parent.rigidbody.
/// </summary>
[System.Serializable] //Make BarrelFloating script serializable
public class BarrelFloating : MonoBehaviour
{
    //Declare Vector3 (X, Y, Z axis) for the original position of the barrel
    private Vector3 barrelOrigin; 

    //Declare a boolean check function.
    private bool playerCollided;

    //Public float value that allow the gameObject to move up and down
    public float bounceDistance = 0.3f;

    //True while the player character is inside the barrel's trigger
    private bool inTrigger;
    
    //Start is called once at the beginning of the scene
    //The main function of this script is to make the Barrels float and bounce when the player stands on them.
    public virtual void Start()
    {
        // The rest height is taken from the parent once; moving the barrel later keeps the old
        // band of plus or minus 0.1.
        barrelOrigin = transform.parent.position;       //Save the original position of the barrel
    }
    
    //Update() is called once per frame, 
    //This script make the gameObject to float and bounce in a specific area, in this case in water.
    public virtual void Update()
    {

        //Temporary velocity used to change the rigidbody's Y-axis velocity
        Vector3 barrelVelocity;

        //Conditional, if the player is in the trigger
        if(inTrigger == true)
        {   
            //When the barrel is touched by the player character, the playerCollided will set to TRUE.
            playerCollided = true;
            
            //Push the barrel down in Y-axis by the bounce distance.
            barrelVelocity = transform.parent.rigidbody.velocity;
            // Subtracted every frame while the player stands inside, so the downward push adds up:
            // 0.3 a frame over 10 frames is 3 units a second of extra sink.
            barrelVelocity.y = barrelVelocity.y - bounceDistance;
            transform.parent.rigidbody.velocity = barrelVelocity;
        }
        
        //Conditional
        //If the barrel position is greater than the original barrel's position + 0.1f in Y-axis then this will make the 
        //rigidbody to move down.
        if(transform.parent.position.y > barrelOrigin.y + 0.1f)
        {   
            barrelVelocity = transform.parent.rigidbody.velocity;
            // Above the band, 0.2 is taken off each frame to pull the barrel back toward its rest
            // height.
            barrelVelocity.y = barrelVelocity.y - 0.2f;
            transform.parent.rigidbody.velocity = barrelVelocity;
        }

        //Conditional
        //If the barrel position is less than the barrel's origin position on Y-axis - 0.1f AND the player is not colliding,
        //move the rigidbody up.
        if(transform.parent.position.y < barrelOrigin.y - 0.1f && playerCollided == false)
        {
            barrelVelocity = transform.parent.rigidbody.velocity;
            // Only rises when the player is not pushing it this frame, so the barrel stays sunk
            // while it is stood on.
            barrelVelocity.y = barrelVelocity.y + 0.1f;
            transform.parent.rigidbody.velocity = barrelVelocity;
        }
        

        //Slow down the vertical movement of the gameObject.
        barrelVelocity = transform.parent.rigidbody.velocity;
        // A 2% cut each frame damps the bob; after 50 frames about 36% of the vertical speed is
        // left.
        barrelVelocity.y = barrelVelocity.y * 0.98f;
        transform.parent.rigidbody.velocity = barrelVelocity;

        //Player is not colliding with the gameObject, make the boolean to false.
        playerCollided = false;

    }
    
    //OnTriggerEnter, is called when the player character enters the barrel's trigger.
    public virtual void OnTriggerEnter(Collider hit)
    {   
        //Conditional
        //if the gameObject it's touching another gameObject called: "Player" and playerCollided it's false, set the trigger boolean to true. 
        if(hit.gameObject.name == "Player" && playerCollided == false)
            inTrigger = true;
        
    }

    //OnTriggerExit it's the opposite of OnTriggerEnter and it lead to stop boolean process and excecution 
    public virtual void OnTriggerExit(Collider hit)
    {   
        //Conditional
        //if the gameObject called: "Player" leaves the trigger, then
        //the playerCollided it's false and inTrigger it's false.
        if(hit.gameObject.name == "Player")
        {
            // Both flags are cleared so the next Update neither pushes down nor blocks the upward
            // lift.
            playerCollided = false;         
            inTrigger = false;
        }
        
    }
}
