using UnityEngine;

/// <summary>
/// Turns itself back on each frame it is found inactive and returns to the spot it started from.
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
}
