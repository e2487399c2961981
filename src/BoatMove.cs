using UnityEngine;

/// <summary>
/// Another script adds to the public velocity field; this one applies drag and the speed limit.
/// </summary>
[System.Serializable] //Make BoatMove script serializable
public class BoatMove : MonoBehaviour
{
    //Public Vector velocity is declared, means is accessible with any script
    public Vector3 velocity;

    //Boat bobbing speed and amplitude declaration, amplitude measures up and down of boat.
    public float bobSpeed = 1;
    /// <summary>
    /// The boat moves between y0 minus and y0 plus this amount.
    /// </summary>
    public float amplitude = 1;

    //Reference to the player game object
    private GameObject player;
    
    //Boat Y axis cordinate variable used in the Boat bobbing. 
    private float y0;
    
    //Start is called once at the beginning of the scene
    //This script is for the in-game interactive Boat, hence this script make it move and follow a bobbing
    //pattern. 
    public virtual void Start()
    {   
        //Find Player gameObject
        player = GameObject.Find("Player");
        
        //Save the starting height of the Boat for the bob pattern to be applied.
        y0 = transform.position.y;
    }

    //FixedUpdate is the same as Update function but more consistent frame, Update is dependent upon the system resource, means 
    //sometimes could run smoother because it relies on the local machine's CPU to render.
    public virtual void FixedUpdate()
    {

        //This is the calculation for bobbing, y0 is the boat coordinate and then is added 
        //amplitude * Mathf.Sin calculation multiply by sinwaves (wave pattern), in this case the bob pattern is multiplied by bobspeed
        //and plus Time.time value.
        float y = y0 + amplitude * Mathf.Sin(bobSpeed * Time.time);

        //Create temporary variable position in Y axis
        Vector3 pos = transform.position;

        //Assign the position of y axis the value of "y" variable.
        pos.y = y;

        //Call and asiggn the global variable position in Y axis the temporary variable: "pos"
        transform.position = pos;

        //Decrement boat velocity on X axis, velocity = velocity - 0.05f
        velocity.x -= 0.05f;

        //Apply the velocity to the boat's rigidbody.
        rigidbody.velocity = velocity;
        
        //Slow the velocity down a little every frame.
        velocity.x *= 0.98f;
        
        //Conditional, if velocity is not greater or equal than -3.5f the veloctiy x-axis 
        //keeps in -3.5 value.
        if(!(velocity.x >= -3.5f)) velocity.x = -3.5f;
        
        //Conditional, if velocity is not less than 3.5f the velocity x-axis 
        //keeps in 3.5 value.
        if(!(velocity.x < 3.5f)) velocity.x = 3.5f;
    }
}
