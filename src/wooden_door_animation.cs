/*
 * Plays one of eight door clips on each frame that a number key from 1 to 8 is held. Under Unity's
 * default play mode a later call stops clips on the same layer, so the highest held key wins.
 */
using UnityEngine;

[System.Serializable]
public class wooden_door_animation : MonoBehaviour {

	public virtual void Update(  ) {
		if ( Input.GetKey( "1" ) )
			animation.Play( "out-snap-open" );
		if ( Input.GetKey( "2" ) )
			animation.Play( "out-slam-shut" );
		if ( Input.GetKey( "3" ) )
			animation.Play( "out-open-slowly" );
		if ( Input.GetKey( "4" ) )
			animation.Play( "out-close" );
		if ( Input.GetKey( "5" ) )
			animation.Play( "in-snap-open" );
		if ( Input.GetKey( "6" ) )
			animation.Play( "in-slam-shut" );
		if ( Input.GetKey( "7" ) )
			animation.Play( "in-open-slowly" );
		if ( Input.GetKey( "8" ) )
			animation.Play( "in-close" );
	}

	public virtual void Main(  ) {}
}
