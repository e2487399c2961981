/*
 * Handles one collectible glass piece. Touching it heals the player, hides the piece and records
 * it in PlayerPrefs under a position-based key. A second later its value is added to a count
 * shared by every piece and shown in the UI. A piece recorded earlier only has its particles
 * turned off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StainedGlassCollect : MonoBehaviour {
	public System.Int32 glassValue = 1;
	public AudioClip collectAudio;
	public ParticleSystem destroyPartical;
	public Transform numberParticle;
	public GameObject glassObject;
	public AudioClip checkMarkSound;
	GUITexture checkMark;
	GUIText stainedGlassCollectUI;
	GUITexture stainedGlassCollectIcon;
	bool stainedGlassFound;
	public static System.Int32 glassCollected = 0;
	internal int collectedPreviously;
	public Texture glassCollectedTexture;
	public System.Int32 glassID;
	StainedGlassWall stainGlassWall;
	GameObject player;
	Player playerScript;
	Behaviour miniMapIcon;

	public virtual void Start(  ) {
		miniMapIcon = transform.GetComponent( "NJGMapItem" ) as Behaviour;
		player = GameObject.Find( "Player" );
		playerScript = player.GetComponent<Player>();
		stainedGlassCollectUI = GameObject.Find( "GUI Text - Glass Collected" ).guiText;
		stainedGlassCollectIcon = GameObject.Find( "Glass Collected" ).guiTexture;
		checkMark = GameObject.Find( "Checkmark Glass" ).guiTexture;
		stainedGlassCollectUI.text = "0";
		// The ID comes from the position and is truncated to int: at (2, 1) it is 914 + 323 =
		// 1237. Pieces whose sums match share one saved entry.
		glassID = ( ( int )( ( ( transform.position.x * 457 ) + ( transform.position.y * 323 ) ) ) );
		collectedPreviously = PlayerPrefs.GetInt( ( ( ( Application.loadedLevelName + " - Wax = " ) + " ID = " ) + glassID ) );
		if ( collectedPreviously == 1 )
			glassObject.particleSystem.emissionRate = 0;
	}

	public virtual IEnumerator OnTriggerEnter( Collider hit ) {if ( hit.gameObject.name == "Player" && !stainedGlassFound ) {
			// Each unit of glassValue adds 25 health, so the default of 1 gives +25.
			playerScript.healthCur = ( playerScript.healthCur + ( glassValue * 25 ) );
			stainedGlassCollectIcon.animation.Play();
			AudioSource.PlayClipAtPoint( collectAudio, new Vector3( 0, 0, 0 ), 0.9f );
			destroyPartical.Play();
			if ( numberParticle != null )
				Instantiate( numberParticle, transform.position, transform.rotation );
			stainedGlassFound = true;
			miniMapIcon.enabled = false;
			collectedPreviously = 1;
			PlayerPrefs.SetInt( ( ( ( Application.loadedLevelName + " - Wax = " ) + " ID = " ) + glassID ), collectedPreviously );
			glassObject.active = false;
			yield return new WaitForSeconds( 1 );
			// glassCollected is static, so every instance adds to one total, and Start does not
			// reset it.
			glassCollected += glassValue;
			stainedGlassCollectUI.text = glassCollected.ToString();
		}
		// This runs on every entry after the pickup logic, so the checkmark appears on the first
		// entry that finds the total at exactly 25.
		if ( glassCollected == 25 && checkMark.guiTexture.enabled == false ) {
			checkMark.animation.Play();
			checkMark.guiTexture.enabled = true;
			AudioSource.PlayClipAtPoint( checkMarkSound, new Vector3( 0, 0, 0 ), 0.4f );
		}
		yield break;
	}

	public virtual void Main(  ) {}
}
