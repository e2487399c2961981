/*
 * Runs a magic torch that the player lights by holding Burn inside its trigger, which then unlocks
 * shooting and drives a pair of temple doors. OnTriggerStay does all the work on each physics step
 * while a collider stays inside. Before lighting it shows a button hint for keyboard or
 * controller; lighting sets shotAbility and the player's candleFire and slams the doors shut;
 * after that, Shoot opens them. The boxed bool soundplayed lets the lighting step happen only
 * once, and the Clone fields hold spawned GUI objects that OnTriggerExit destroys.
 */
using UnityEngine;

[System.Serializable]
public class TorchMagicLight : MonoBehaviour
{
	public  ParticleSystem TorchParticle;
	public  ParticleSystem BurstParticle;
	public  ParticleSystem SmokeParticle;
	public  string messageText1;
	public  string messageText2;
	public  string messageText3;
	public  string messageText4;
	public  GUIText message1;
	public  GUIText message2;
	public  GUITexture Controls1;
	public  GUITexture Controls2;
	public  GUITexture Controls3;
	public  GUITexture Controls4;
	public  Texture keyboardButton;
	public  Texture xboxButton;
	private GUIText Clone1;
	private GUIText Clone2;
	private GUIText Clone3;
	private GUITexture Clone4;
	private GUITexture Clone5;
	private GUIText Clone6;
	private GUITexture Clone7;
	private GUITexture Clone8;
	Transform hint;
	public  GUITexture hintBackground;
	private GUITexture hintClone;
	public  GameObject templeDoorLeft;
	public  GameObject templeDoorRight;
	public  bool doorsOpen;
	public  AudioClip DoorOpen;
	public  AudioClip DoorClose;
	public  Light lightOn;
	public  AudioClip TorchStart;
	public  AudioClip TorchUI;
	public  AudioClip activateSound;
	public  AudioSource TorchBurn;
	public  object soundplayed;
	public  object UIsoundplayed;
	GameObject player;
	object playerScript;
	public  bool shotAbility;
	
	public virtual void Start()
	{
		hint = transform.FindChild( "Hint 3D" );
		hint.renderer.enabled = false;
		soundplayed = false;
		UIsoundplayed = false;
		player = GameObject.Find( "Player" );
		playerScript = player.GetComponent( "Player" );
	}
	
	public virtual void OnTriggerStay( Collider hit )
	{
		// The branches that test shotAbility only run once the torch has been lit.
		// Checks the object name here but the tag in the branches below, so the player must have
		// both the name and tag "Player".
		if (hit.name == "Player" && Clone1 == null && Equals( soundplayed, false )) {
			hint.renderer.enabled = true;
			// Reads the colliding object's Player component rather than the cached playerScript;
			// keyboardInput is either true or false, so exactly one of the two checks applies.
			if (( hit.GetComponent( "Player" ) as Player ).keyboardInput == true) {
				hint.renderer.material.mainTexture = keyboardButton;
			}
			
			if (( hit.GetComponent( "Player" ) as Player ).keyboardInput == false) {
				hint.renderer.material.mainTexture = xboxButton;
			}
			
		}
		else if (hit.tag == "Player" && Clone1 == null && shotAbility == true && templeDoorLeft != null && templeDoorRight != null) {
			Clone1 = Instantiate( message1 ) as GUIText;
			Clone1.text = messageText3;
			Clone2 = Instantiate( message2 ) as GUIText;
			Clone2.text = messageText4;
			if (Controls1 != null && ( playerScript as Player ).keyboardInput == false) {
				// GUITexture positions are in viewport space, so x 0.4725 and y 0.16 put the
				// control image just left of centre near the bottom, and z only orders drawing.
				Clone4 = Instantiate( Controls1, new Vector3( 0.4725f, 0.16f, 1.75f ), Quaternion.identity ) as GUITexture;
			}
			
			if (Controls2 != null && ( playerScript as Player ).keyboardInput == true) {
				Clone5 = Instantiate( Controls2, new Vector3( 0.4725f, 0.16f, 1.75f ), Quaternion.identity ) as GUITexture;
			}
			
			if (hintBackground != null) {
				hintClone = Instantiate( hintBackground ) as GUITexture;
				hintClone.transform.localScale = new Vector3( 0.35f, 0.15f, 1.0f );
			}
			
			SmokeParticle.Play();
		}
		
		// Keeps the smoke playing on every step that the player is inside the unlit torch's
		// trigger without holding Burn.
		if (hit.tag == "Player" && Input.GetButton( "Burn" ) == false && Equals( soundplayed, false )) {
			SmokeParticle.Play();
		}
		
		if (hit.tag == "Player" && Input.GetButton( "Burn" ) == true && Equals( soundplayed, false )) {
			hint.renderer.enabled = false;
			Destroy( Clone1 );
			Destroy( Clone2 );
			Destroy( Clone7 );
			Destroy( Clone8 );
			Destroy( hintClone );
			BurstParticle.Play();
			TorchParticle.Play();
			SmokeParticle.Play();
			TorchBurn.Play();
			// Adds 2 to the light's reach, for example from 5 to 7. This happens only once because
			// soundplayed becomes true next, and both clips below play at the world origin rather
			// than at the torch.
			lightOn.range = ( lightOn.range + 2 );
			soundplayed = true;
			AudioSource.PlayClipAtPoint( TorchStart, new Vector3( 0, 0, 0 ), 0.3f );
			AudioSource.PlayClipAtPoint( activateSound, new Vector3( 0, 0, 0 ), 0.4f );
			shotAbility = true;
			( playerScript as Player ).candleFire = true;
			if (templeDoorLeft != null && templeDoorRight != null) {
				hint.renderer.enabled = false;
				templeDoorLeft.animation.Play( "in-slam-shut" );
				templeDoorRight.animation.Play( "out-slam-shut" );
				AudioSource.PlayClipAtPoint( this.DoorClose, new Vector3( 0, 0, 0 ), 0.5f );
			}
			
		}
		
		// A boxed bool is read by its value and anything else by whether it is non-null; with the
		// false set in Start, the first call flips it to true.
		if (! ( UIsoundplayed is bool ? (bool)UIsoundplayed : UIsoundplayed != null )) {
			UIsoundplayed = true;
		}
		
		// Needs shotAbility and both doors, so it acts only after lighting; doorsOpen stops the
		// opening animation from restarting on later steps.
		if (Input.GetButton( "Shoot" ) && shotAbility == true && doorsOpen == false && templeDoorLeft != null && templeDoorRight != null) {
			hint.renderer.enabled = false;
			templeDoorLeft.animation.Play( "in-open-slowly" );
			templeDoorRight.animation.Play( "out-open-slowly" );
			AudioSource.PlayClipAtPoint( DoorOpen, new Vector3( 0, 0, 0 ), 0.5f );
			doorsOpen = true;
		}
		
		// Opens closed doors without a sound when the player is dead, using the same doorsOpen
		// guard as Shoot.
		if (( playerScript as Player ).bIsDead == true) {
			if (doorsOpen == false && templeDoorLeft != null && templeDoorRight != null) {
				templeDoorLeft.animation.Play( "in-open-slowly" );
				templeDoorRight.animation.Play( "out-open-slowly" );
				doorsOpen = true;
			}
			
		}
		
	}
	
	public virtual void OnTriggerExit()
	{
		hint.renderer.enabled = false;
		Destroy( Clone1 );
		Destroy( Clone2 );
		Destroy( Clone3 );
		Destroy( Clone4 );
		Destroy( Clone5 );
		Destroy( Clone6 );
		Destroy( Clone7 );
		Destroy( Clone8 );
		Destroy( hintClone );
	}
}
