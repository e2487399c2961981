/*
 * Shows a hint when the object named Player enters this trigger. The child "Hint 3D" is made
 * visible with a keyboard or controller button texture, chosen from the player's keyboardInput
 * flag, and a horn may play. The hint hides again after five seconds or when the player leaves.
 * Start must run first, since it caches the child and the player's Player component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BalloonHint : MonoBehaviour {
	public string messageText1;
	public string messageText2;
	public GUIText message1;
	public GUIText message2;
	public Texture keyboardButton;
	public Texture xboxButton;
	public AudioClip hornSound;
	public GUITexture hintBackground;
	public Vector3 control1Pos;
	public Vector3 control2Pos;
	GUIText Clone1;
	GUIText Clone2;
	GUITexture Clone4;
	GUITexture Clone5;
	GUITexture hintClone;
	bool audioPlayed;
	GameObject player;
	Player playerScript;
	Transform hint;

	public virtual void Start(  ) {
		hint = transform.FindChild( "Hint 3D" );
		hint.renderer.enabled = false;
		player = GameObject.Find( "Player" );
		playerScript = player.GetComponent<Player>();
	}

	/// <summary>
	/// Each entry starts its own five-second coroutine, so an earlier one can hide a hint that a
	/// later entry showed.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter( Collider hit ) {if ( hit.gameObject.name == "Player" ) {
			hint.transform.renderer.enabled = true;
			if ( Clone1 == null ) {
				if ( hornSound != null )
					AudioSource.PlayClipAtPoint( hornSound, transform.position );
				if ( playerScript.keyboardInput == true )
					hint.renderer.material.mainTexture = keyboardButton;
				if ( playerScript.keyboardInput == false )
					hint.renderer.material.mainTexture = xboxButton;
			}
			yield return new WaitForSeconds( 5 );
			hint.renderer.enabled = false;
			Destroy( Clone1 );
			Destroy( Clone2 );
			Destroy( Clone4 );
			Destroy( Clone5 );
			Destroy( hintClone );
		}
		yield break;
	}

	public virtual void OnTriggerExit( Collider hit ) {if ( hit.gameObject.name == "Player" ) {
			hint.renderer.enabled = false;
			Destroy( Clone1 );
			Destroy( Clone2 );
			Destroy( Clone4 );
			Destroy( Clone5 );
			Destroy( hintClone );
		}
	}

	public virtual void Main(  ) {}
}
