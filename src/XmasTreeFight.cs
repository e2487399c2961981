/*
 * Runs a present-collecting fight. When the player enters the trigger, restartFight spawns a title
 * from the guitext prefab, hides the boat, zeroes presentsCollected and after two seconds enables
 * the cannon object. Update ends the fight when the count reaches presentsNeeded, shows the boat
 * and sets fightWon. If the player dies before winning, Update resets everything. OnGUI draws a
 * progress bar while the fight runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class XmasTreeFight : MonoBehaviour
{
	public int presentsNeeded = 20;
	public GUISkin customSkin;
	public GameObject cannonScript;
	public GameObject guitext;
	public Color Whitecolor;
	public GameObject boat;
	/// <summary>
	/// Being static, one count is shared by every instance and is incremented directly by
	/// XmasPresent.
	/// </summary>
	[System.NonSerialized]
	public static int presentsCollected;
	
	/// <summary>
	/// OnGUI scales this 640x400 layout to the real screen. On a 1280x800 screen the scale is
	/// (2,2), so the scrollbar Rect at (270,350) sized 100x50 is drawn at (540,700) sized 200x100.
	/// </summary>
	private float originalWidth = 640;  // define here the original resolution
	private float originalHeight = 400; // you used to create the GUI contents 
	private Vector3 scale;
	
	private GameObject player;
	private GameObject titleDisplay;
	
	private bool fightHasStarted;
	private bool fightWon;
	
	public void Start ()
	{
		player = GameObject.Find("Player");
		cannonScript.gameObject.SetActive(false);
		boat.SetActive(false);
	}
	
	public void OnTriggerEnter (Collider hit)
	{
		if(hit.gameObject.name == "Player")
		{
			if (fightHasStarted == false && fightWon == false)
				StartCoroutine(restartFight());
		}
	}

	public void Update ()
	{
		if(((Player)player.GetComponent("Player")).bIsDead == true)
		{
			// Once the fight is won, a later death no longer hides the boat or clears the count.
			if(fightWon == false)
			{
				fightHasStarted = false;
				boat.SetActive(false);
				presentsCollected = 0;
				cannonScript.gameObject.SetActive(false);
				Destroy(titleDisplay);
			}
		}
			
		//Checks if the player has finished the fight
		if(presentsCollected == presentsNeeded)
		{
			Destroy(titleDisplay);
			cannonScript.gameObject.SetActive(false);
			boat.SetActive(true);
			fightHasStarted = false;
			fightWon = true;
			presentsCollected = 0;
		}
	}

	public void OnGUI ()
	{
		GUI.skin = customSkin;
		
		scale.x = Screen.width/originalWidth; // calculate hor scale
        scale.y = Screen.height/originalHeight; // this in both x and y
        scale.z = 1;
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(presentsCollected < presentsNeeded)
		{
			if (fightHasStarted == true)
			{
				GUI.HorizontalScrollbar(new Rect (270, 350, 100,50), 0, presentsCollected, 0, presentsNeeded);
				titleDisplay.SetActive(true);
			}
		}
	}
	
	public IEnumerator restartFight()
	{
		// This is set before the coroutine's first yield, so further trigger entries do not start
		// a second run.
		fightHasStarted = true;
		
		titleDisplay = Instantiate(guitext, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		titleDisplay.transform.position = new Vector3(0.5f,0.15f,1f);
		titleDisplay.guiText.color = Whitecolor;
		titleDisplay.guiText.text = "Presents Collected";
		
		boat.SetActive(false);
		presentsCollected = 0;
		yield return new WaitForSeconds(2);
		cannonScript.gameObject.SetActive(true);
	}
	
}
