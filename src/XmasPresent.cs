/*
 * Gives each spawned present a limited life. Update counts presentLifeTime down by frame time and
 * destroys the parent object when it runs out or the player's bIsDead is set. Touching it as the
 * player plays collectSound and destroys it.
 */
using UnityEngine;

[System.Serializable]
public class XmasPresent : MonoBehaviour
{
	public float presentLifeTime = 5;
	public AudioClip collectSound;
	
	private GameObject playerScript;
	private GameObject xmasTreeScript;
	
	public void Start ()
	{
		playerScript = GameObject.Find("Player");
		xmasTreeScript = GameObject.Find("Tree - Fighting Xmas");
	}
	
	public void Update ()
	{
		presentLifeTime -= Time.deltaTime;
		if (presentLifeTime <= 0)
		{
			Destroy(this.transform.parent.gameObject);
		}
		else if(((Player)playerScript.GetComponent("Player")).bIsDead == true)
		{
			Destroy(this.transform.parent.gameObject);
		}
	}
	
	public void OnTriggerEnter (Collider hit)
	{
		if (hit.name == "Player")
		{
			AudioSource.PlayClipAtPoint(collectSound, transform.position);
			this.transform.parent.gameObject.collider.active = false;
			// This static counter is shared with XmasTreeFight, which reads it to end the fight.
			XmasTreeFight.presentsCollected += 1;
			Destroy(this.transform.parent.gameObject);
		}
	}
}
