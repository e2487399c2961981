/*
 * Plays this object's audio at a random pitch when a collision starts, unless it is already
 * playing.
 */
using UnityEngine;
using System;

[Serializable]
public class CollisionSoundPlayer : MonoBehaviour
{
	public CollisionSoundPlayer(){}
	public virtual void OnCollisionEnter ( Collision collision ){
		// The isPlaying check keeps rapid repeated hits from restarting the clip.
		if ( collision != null && ! audio.isPlaying ) {
			Debug.Log ( "hit!" );
			audio.pitch = UnityEngine.Random.Range ( 0.7f, 1.1f );
			audio.Play ();
		}
	}
	public virtual void Main (){}
}
