/*
 * Runs a portal. While the shared activateObject flag is set it loops its animation and portal
 * sound, and a player who enters is warped to spawnPoint behind a camera twirl and fade.
 * activateYes and activateNo switch the four lightning line renderers on or off one at a time,
 * 0.25 s apart, and only then set the flag, so the portal turns on after the last bolt appears.
 * Start must have cached the child balls, the player and the camera scripts before any of this
 * runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StainGlassStartSpin : MonoBehaviour {
	public GameObject spawnPoint;
	public AudioSource lightningSound;
	public AudioSource PortalSound;
	public AudioSource warpSound;
	Transform lightningBall1;
	Transform lightningBall2;
	Transform lightningBall3;
	Transform lightningBall4;
	LineRenderer lightningBall1Rend;
	LineRenderer lightningBall2Rend;
	LineRenderer lightningBall3Rend;
	LineRenderer lightningBall4Rend;
	bool activate;
	bool playerEnterTrigger;
	GameObject player;
	Player playerScript;
	activateObject activateScript;
	Animation objectAnimation;
	Component camFadeScript;
	TwirlEffect camTwirlScript;

	public virtual void Start(  ) {
		lightningBall1 = transform.FindChild( "Lightning Ball 1" );
		lightningBall2 = transform.FindChild( "Lightning Ball 2" );
		lightningBall3 = transform.FindChild( "Lightning Ball 3" );
		lightningBall4 = transform.FindChild( "Lightning Ball 4" );
		lightningBall1Rend = lightningBall1.GetComponent<LineRenderer>();
		lightningBall2Rend = lightningBall2.GetComponent<LineRenderer>();
		lightningBall3Rend = lightningBall3.GetComponent<LineRenderer>();
		lightningBall4Rend = lightningBall4.GetComponent<LineRenderer>();
		player = GameObject.Find( "Player" );
		playerScript = player.GetComponent<Player>();
		activateScript = transform.GetComponent<activateObject>();
		objectAnimation = transform.GetComponent<Animation>();
		objectAnimation.Stop();
		var mainCamera = GameObject.FindWithTag( "MainCamera" ).camera;
		camFadeScript = mainCamera.GetComponent( "FadeInOut" );
		camTwirlScript = mainCamera.GetComponent<TwirlEffect>();
		// The balls are detached from this object so its animation does not carry them along;
		// after this, FindChild can no longer reach them.
		lightningBall1.parent = null;
		lightningBall2.parent = null;
		lightningBall3.parent = null;
		lightningBall4.parent = null;
	}

	public virtual void Update(  ) {
		if ( activateScript.activate == true ) {
			objectAnimation.Play();
			if ( !PortalSound.isPlaying )
				PortalSound.Play();
		}
		else if ( !activateScript.activate ) {
			objectAnimation.Stop();
			PortalSound.Stop();
		}
	}

	public virtual IEnumerator OnTriggerEnter( Collider hit ) {
		// playerEnterTrigger keeps a second entry from starting another warp until the two-second
		// sequence ends.
		if ( ( hit.name == "Player" ) && activateScript.activate == true && !playerEnterTrigger ) {
			playerEnterTrigger = true;
			// The player stays flagged as game over and undamageable for the whole warp, about two
			// seconds.
			playerScript.GameOver = true;
			playerScript.CanDamage = false;
			if ( !warpSound.isPlaying )
				warpSound.Play();
			camTwirlScript.angle = 0;
			camTwirlScript.enabled = true;
			// RequireReceiver makes Unity log an error if nothing on the camera handles the
			// message.
			camFadeScript.SendMessage( "fadeOut", SendMessageOptions.RequireReceiver );
			StartCoroutine( vortexUp() );
			yield return new WaitForSeconds( 0.5f );
			// The player is moved half a second after the fade out starts.
			player.transform.position = spawnPoint.transform.position;
			yield return new WaitForSeconds( 0.5f );
			if ( !warpSound.isPlaying )
				warpSound.Play();
			StartCoroutine( vortexDown() );
			camFadeScript.SendMessage( "fadeIn", SendMessageOptions.RequireReceiver );
			yield return new WaitForSeconds( 1 );
			camTwirlScript.enabled = false;
			playerScript.GameOver = false;
			playerScript.CanDamage = true;
			playerEnterTrigger = false;
		}
		yield break;
	}

	public virtual IEnumerator activateYes(  ) {
		lightningBall1Rend.enabled = true;
		lightningSound.Play();
		yield return new WaitForSeconds( 0.25f );
		lightningBall2Rend.enabled = true;
		lightningSound.Play();
		yield return new WaitForSeconds( 0.25f );
		lightningBall3Rend.enabled = true;
		lightningSound.Play();
		yield return new WaitForSeconds( 0.25f );
		lightningBall4Rend.enabled = true;
		lightningSound.Play();
		activateScript.activate = true;
		activate = true;
		yield break;
	}

	public virtual IEnumerator activateNo(  ) {
		lightningBall1Rend.enabled = false;
		yield return new WaitForSeconds( 0.25f );
		lightningBall2Rend.enabled = false;
		yield return new WaitForSeconds( 0.25f );
		lightningBall3Rend.enabled = false;
		yield return new WaitForSeconds( 0.25f );
		lightningBall4Rend.enabled = false;
		activateScript.activate = false;
		activate = false;
		yield break;
	}

	public virtual IEnumerator vortexDown(  ) {
		// From 150 at 2.5 per frame it takes 60 frames to reach 0; any value at or below 0 stops
		// at once.
		while ( ( camTwirlScript.angle > 0 ) ) {
			camTwirlScript.angle = ( camTwirlScript.angle - 2.5f );
			yield return null;
		}
		yield break;
	}

	public virtual IEnumerator vortexUp(  ) {
		// Adds 3 per frame from the 0 set on entry, so it takes 50 frames to reach 150.
		while ( ( camTwirlScript.angle < 150 ) ) {
			camTwirlScript.angle = ( camTwirlScript.angle + 3 );
			yield return null;
		}
		yield break;
	}

	public virtual void Main(  ) {}
}
