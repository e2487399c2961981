/*
 * Moves the object each frame toward one of three marker transforms: OriginSpot while Switch is
 * set, otherwise DestinationSpot, or scram after the player touches its trigger. The runaway move
 * is ten times faster (Speed/10 against Speed/100 per frame), and runaway is never reset, so the
 * sound plays once.
 */
using UnityEngine;

[System.Serializable]
public class AI_SmokeMonster : MonoBehaviour {

	public Transform DestinationSpot;
	public Transform OriginSpot;
	public Transform Platform;
	public float Speed;
	public bool Switch;
	public Transform trigger;
	public Transform scram;
	bool runaway;
	
	public AudioClip monsterSound;

	public virtual void OnTriggerEnter(Collider hit)
	{
			if (hit.gameObject.name == "Player" && !runaway)
			{
				runaway = true;
				AudioSource.PlayClipAtPoint(monsterSound, transform.position, .3f);
				
			}
	
	}
	
	public virtual void Update () {
	
	// Unparented every frame so the markers stay fixed in the world while this object moves.
	OriginSpot.parent = null;
	DestinationSpot.parent = null;
	scram.parent = null;
	
	if (Switch)
		{
			transform.position = Vector3.MoveTowards(transform.position, OriginSpot.position, Speed/100);
			
		}
	else
	{
		if (!runaway)
			{
				transform.position = Vector3.MoveTowards(transform.position, DestinationSpot.position, Speed/100);
			}
		if (runaway)
			{
				transform.position = Vector3.MoveTowards(transform.position, scram.position, Speed/10);
				
			}
			
	}

	}
}
