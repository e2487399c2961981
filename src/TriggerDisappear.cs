/*
 * Destroys up to four assigned cubes, with a one-time sound, when the player enters and the wait
 * counter is zero or below.
 */
using UnityEngine;

[System.Serializable]
public class TriggerDisappear : MonoBehaviour
{
	public  AudioSource activateSound;
	public  GameObject cube1;
	public  GameObject cube2;
	public  GameObject cube3;
	public  GameObject cube4;
	public  float wait;
	private bool audioPlayed;
	
	public virtual void OnTriggerEnter( Collider hit )
	{
		if (hit.gameObject.name == "Player") {
			// Each entry subtracts game time: wait 5 entered at time 3 leaves 2; a later entry at
			// time 4 leaves -2, so the cubes go.
			wait -= Time.time;
			if (wait <= 0) {
				if (cube1 != null) {
					Destroy( cube1 );
				}
				
				if (cube2 != null) {
					Destroy( cube2 );
				}
				
				if (cube3 != null) {
					Destroy( cube3 );
				}
				
				if (cube4 != null) {
					Destroy( cube4 );
				}
				
				if (! audioPlayed) {
					activateSound.Play();
				}
				
				audioPlayed = true;
			}
			
		}
		
	}
}
