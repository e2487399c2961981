/*
 * Checks the Player component's GameOver every frame. It hides the WorldMap under this object's UI
 * root while GameOver is true and shows the map again once GameOver is false.
 */
using UnityEngine;

[System.Serializable]
public class Minimapactivate : MonoBehaviour {

	
	private GameObject player;
	private dynamic playerScript;
	
	private dynamic worldMap;
	
	
	// Use this for initialization
	public void Start () {
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		
		worldMap = transform.Find("UI Root/Camera/Anchor/WorldMap");
	}
	
	// Update is called once per frame
	public void Update () {
	
		if(playerScript.GameOver == true)
		{
			worldMap.transform.active = false;
		}
		
		else if(playerScript.GameOver == false && worldMap.transform.active == false)
		{
			worldMap.transform.active = true;
		}
	}
}
