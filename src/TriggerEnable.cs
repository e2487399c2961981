/*
 * Hides up to twelve assigned objects when the scene starts and shows them again when the player
 * enters the trigger, playing a sound only the first time. Unassigned slots are skipped in both
 * places. Each entry by an object named Player subtracts the current Time.time from wait, and the
 * objects appear once wait is zero or below.
 */
using UnityEngine;

[System.Serializable]
public class TriggerEnable : MonoBehaviour
{
	public  AudioSource activateSound;
	public  GameObject object1;
	public  GameObject object2;
	public  GameObject object3;
	public  GameObject object4;
	public  GameObject object5;
	public  GameObject object6;
	public  GameObject object7;
	public  GameObject object8;
	public  GameObject object9;
	public  GameObject object10;
	public  GameObject object11;
	public  GameObject object12;
	public  float wait;
	private bool audioPlayed;
	
	public virtual void Start()
	{
		if (object1 != null) {
			object1.SetActive( false );
		}
		
		if (object2 != null) {
			object2.SetActive( false );
		}
		
		if (object3 != null) {
			object3.SetActive( false );
		}
		
		if (object4 != null) {
			object4.SetActive( false );
		}
		
		if (object5 != null) {
			object5.SetActive( false );
		}
		
		if (object6 != null) {
			object6.SetActive( false );
		}
		
		if (object7 != null) {
			object7.SetActive( false );
		}
		
		if (object8 != null) {
			object8.SetActive( false );
		}
		
		if (object9 != null) {
			object9.SetActive( false );
		}
		
		if (object10 != null) {
			object10.SetActive( false );
		}
		
		if (object11 != null) {
			object11.SetActive( false );
		}
		
		if (object12 != null) {
			object12.SetActive( false );
		}
		
	}
	
	public virtual void OnTriggerEnter( Collider hit )
	{
		if (hit.gameObject.name == "Player") {
			wait -= Time.time;
			// With wait 0 the first entry fires at once, because subtracting a non-negative time
			// keeps the value at or below zero.
			if (wait <= 0) {
				if (object1 != null) {
					object1.SetActive( true );
				}
				
				if (object2 != null) {
					object2.SetActive( true );
				}
				
				if (object3 != null) {
					object3.SetActive( true );
				}
				
				if (object4 != null) {
					object4.SetActive( true );
				}
				
				if (object5 != null) {
					object5.SetActive( true );
				}
				
				if (object6 != null) {
					object6.SetActive( true );
				}
				
				if (object7 != null) {
					object7.SetActive( true );
				}
				
				if (object8 != null) {
					object8.SetActive( true );
				}
				
				if (object9 != null) {
					object9.SetActive( true );
				}
				
				if (object10 != null) {
					object10.SetActive( true );
				}
				
				if (object11 != null) {
					object11.SetActive( true );
				}
				
				if (object12 != null) {
					object12.SetActive( true );
				}
				
				// audioPlayed limits the sound to the first firing, but later qualifying entries
				// still re-enable any objects that have been switched off since.
				if (! audioPlayed) {
					activateSound.Play();
				}
				
				audioPlayed = true;
			}
			
		}
		
	}
}
