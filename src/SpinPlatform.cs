/*
 * Spins its parent when the player steps on it. The eye particles start, after timer seconds the
 * parent's sound and animation play, and 0.3 s later a player still on is thrown upward at 15 and
 * sideways at ±15. Leaving clears the on-flag for timer plus 0.31 s, just longer than that wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpinPlatform : MonoBehaviour {
	public float timer = 0.5f;
	GameObject player;
	int knockbackSide;
	bool playerStillOn = true;
	bool platformSpun;
	Player playerScript;

	public virtual void Start(  ) {
		player = GameObject.Find( "Player" );
		playerScript = player.GetComponent<Player>();
	}

	public virtual IEnumerator OnTriggerEnter( Collider hit ) {if ( hit.gameObject.name == "Player" ) {
			if ( !platformSpun ) {
				platformSpun = true;
				eyeL.particleSystem.enableEmission = true;
				eyeR.particleSystem.enableEmission = true;
				yield return new WaitForSeconds( timer );
				transform.parent.audio.Play();
				transform.parent.animation.Play();
				yield return new WaitForSeconds( 0.3f );
				// Random.Range with ints excludes the upper bound, so this is 0 or 1, an even left
				// or right pick.
				knockbackSide = Random.Range( 0, 2 );
				if ( playerStillOn == true ) {
					if ( knockbackSide == 1 )
						playerScript.trapVelocity.x = 15;
					else
						playerScript.trapVelocity.x = -15;
					playerScript.trapVelocity.y = 15;
				}
				eyeL.particleSystem.enableEmission = false;
				eyeR.particleSystem.enableEmission = false;
				platformSpun = false;
			}
		}
		yield break;
	}

	public virtual IEnumerator OnTriggerExit( Collider hit ) {
		if ( hit.gameObject.name == "Player" ) {
			platformSpun = false;
			playerStillOn = false;
			yield return new WaitForSeconds( ( timer + 0.31f ) );
			playerStillOn = true;
		}
	}

	public Transform eyeR;
	public Transform eyeL;

	public virtual void Main(  ) {}
}
