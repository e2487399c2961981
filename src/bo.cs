using UnityEngine;

/// <summary>
/// Returns to the spot it started from when it is turned off. Unity updates no inactive object,
/// so Update never finds it off to turn it back on; OnDisable does the return.
/// </summary>
[System.Serializable]
public class bo : MonoBehaviour
{	
	
	//Private variables for the player and its script.
	private GameObject player;
	private object playerScript;
	
	private Vector3 startPosition;
	
	// Use this for initialization
	public virtual void Start () 
	{
        //Find GameObject called "Player"
        //The object script type are Player Script
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");

        //Save the starting position of the gameObject
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{	
        //Conditional statement, if the gameObject was off, turn it on again.
		if(!gameObject.active)
		{
			gameObject.active = true;
			// The position saved in Start replaces wherever the object was when turned off.
			transform.position = startPosition;
		}
	}
	
	// Called as the object is turned off, which Update never sees.
	public virtual void OnDisable () 
	{
		transform.position = startPosition;
	}
}
