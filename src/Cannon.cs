using UnityEngine;

/// <summary>
/// Needs an activateObject component on the same object; Start and Update read it without a null
/// check.
/// </summary>
[System.Serializable] //Make Cannon script serializable
public class Cannon : MonoBehaviour
{	
    //Public variables to set up the cannon and its bullets.
	public float fireRate = 1;
	/// <summary>
	/// Distance in world units; beyond it, Shoot creates nothing but the timer still resets.
	/// </summary>
	public float fireRange = 5;
	public float firingAngle = 5;
	/// <summary>
	/// When false, firingAngle is a fixed X offset instead of a random range.
	/// </summary>
	public bool arc = true;
	public float bulletSpeed = 8;
	public GameObject bullet;
	public bool objectLit = true;

    //Private gameObject variable for the Player
	private GameObject player;
    
    //Private boolean variable that has the value of false by default
	private bool hasShot;

    //Private float variable to keep track the original fire rate of the cannon
	private float originalfireRate;

    //Private variable to acess to another script: "activateObject"
	private activateObject activateScript;

    //Private variable to keep track of the Cannon trigger transform
	private Transform lightTrigger;

	//Start is called once at the beginning of the scene
	//The main function of this script is to control the cannons in the game, this class shoots bullets
	//at the player while the cannon is activated.
	public virtual void Start () 
	{	
		//Grabs the GameObject attributes called Player
		player = GameObject.Find("Player");

		//Asign the activateObject script to a variable called "activateScript"
		activateScript = (activateObject)transform.GetComponent(typeof(activateObject));

		//Save the originla fire rate of the cannon in to "originalFireRate"
		originalfireRate = fireRate;

		//Find a transform (childObject) with this name.
		lightTrigger = transform.FindChild("Cannon Trigger");
	}
	
	//Update() function, called once per frame
	public virtual void Update () 
	{	

		//Decrement fireRate by the time of the last frame
		fireRate -= Time.deltaTime;
		
		//Conditional, if activateScript is equal to true and fire rate is not greater than 0
		if(activateScript.activate == true && !(fireRate > 0))
		{
	        //Execute shooting action.
			Shoot();

	        //Set fireRate back to original value.
			fireRate = originalfireRate;
		}
        
        //Conditional, Else if activateScript it's not true, fire rate are equal to 0.
		else if(!activateScript.activate)
			fireRate = 0;
	}

    //Shoot function, everytime it gets trigger the cannon shoot one bullet.
	public virtual void Shoot () 
	{
        
        //Float variable to measure the space between the player and the cannon, this allow to shoot the bullet
		float playerDistance = Vector3.Distance(transform.position, player.transform.position);

        //Conditional, if the Real-time distance of the player to the gameObject are not greater than fire Range, meaning if the player
        //it is close to the gameObject
		if(!(playerDistance > fireRange))
		{	
            //Instantiate (create) a bullet placed a little above
            //the Cannon
			var shot = (GameObject)Instantiate(bullet, new Vector3(transform.position.x, 
				transform.position.y  + 0.75f, transform.position.z), Quaternion.identity);
            
            //Conditional, if arc is true use a random firing angle.
			if (arc == true)
				shot.rigidbody.velocity = (new Vector3(transform.position.x + Random.Range(-firingAngle,firingAngle), 
					transform.position.y + Random.Range(13,16) , transform.position.z) - transform.position).normalized * (bulletSpeed + Random.Range(-2,2));
			
            //Else no arc
            else
				shot.rigidbody.velocity = (new Vector3(transform.position.x + firingAngle, 
					transform.position.y + Random.Range(13,16) , transform.position.z) - transform.position).normalized * (bulletSpeed + Random.Range(-2,2));
			
            //Conditional, if the audio exists and is not playing, play it with a random pitch
			if(audio != null && !audio.isPlaying) 
			{
				// A new pitch is picked only when the clip is not already playing.
				audio.pitch = Random.Range(0.4f, 1.2f);
				audio.Play();
			}
		}

	}

	//activateYes and activateNo turn the cannon's "activateScript" on or off respectively.
	public virtual void activateYes ()
	{
		activateScript.activate = true;
	}

	public virtual void activateNo ()
	{
		activateScript.activate = false;
	}
}
