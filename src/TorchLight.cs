/*
 * Sets up one of three torch stations when the scene starts. It hides the child hint, picks the
 * on-screen torch texture, lantern and lantern light that belong to this torch, and moves the
 * outside torch particles onto the matching coloured platform. The set is chosen only by this
 * object's name being torch1, torch2 or torch3; any other name leaves those references null. When
 * a collider leaves the trigger, the hint is hidden again and the GUI clones held in its fields
 * are destroyed.
 */
using UnityEngine;

[System.Serializable]
public class TorchLight : MonoBehaviour
{
	public  ParticleSystem TorchParticleInside;
	public  GameObject TorchParticleOutside;
	public  ParticleSystem TorchStartPS;
	public  Light lightOn;
	private GUITexture tex;
	public  AudioClip TorchStart;
	public  AudioClip TorchUI;
	public  AudioClip DoorOpen;
	public  AudioSource TorchBurn;
	public  object soundplayed;
	public  object UIsoundplayed;
	public  bool OpenChest;
	/// <summary>
	/// Static, so one count is shared by every TorchLight, and each instance's Start sets it back
	/// to 0.
	/// </summary>
	[System.NonSerialized] public static int TorchesLit;
	GameObject lantern;
	GameObject lanternLight;
	public  Texture lanternLitTexture;
	public  AudioClip lanternStart;
	public  Texture2D torchUiTextureOn;
	Texture2D torchUiTextureOff;
	public  bool doorSoundPlayed;
	public  bool torchSoundPlayed;
	public  bool isLit;
	public  string messageText1;
	public  string messageText2;
	public  GUIText message1;
	public  GUIText message2;
	public  Texture keyboardButton;
	public  Texture xboxButton;
	private GUIText Clone1;
	private GUIText Clone2;
	private GUITexture Clone3;
	private GUITexture Clone4;
	public  GUITexture hintBackground;
	GameObject player;
	object playerScript;
	private GUITexture hintClone;
	Camera MainCamera;
	Camera LanternCam;
	GameObject BalloonScript;
	bool balloonFound;
	GameObject torch1OutsideLocation;
	GameObject torch2OutsideLocation;
	GameObject torch3OutsideLocation;
	Transform hint;
	
	public virtual void OnTriggerExit()
	{
		// Uses the hint found in Start, so Start must have run and a child named "Hint 3D" must
		// exist before any trigger exit.
		hint.renderer.enabled = false;
		Destroy( Clone1 );
		Destroy( Clone2 );
		Destroy( Clone3 );
		Destroy( Clone4 );
		Destroy( hintClone );
	}
	
	public virtual void Start()
	{
		hint = transform.FindChild( "Hint 3D" );
		hint.renderer.enabled = false;
		torch1OutsideLocation = GameObject.Find( "Torch Platform Blue" );
		torch2OutsideLocation = GameObject.Find( "Torch Platform Green" );
		torch3OutsideLocation = GameObject.Find( "Torch Platform Red" );
		soundplayed = false;
		UIsoundplayed = false;
		TorchesLit = 0;
		MainCamera = GameObject.FindWithTag( "MainCamera" ).camera;
		LanternCam = GameObject.FindWithTag( "LanternCam" ).camera;
		BalloonScript = GameObject.FindWithTag( "Balloon" );
		player = GameObject.Find( "Player" );
		playerScript = player.GetComponent( "Player" );
		if (transform.name == "torch1") {
			tex = GameObject.Find( "TorchOn1" ).guiTexture;
			lantern = GameObject.Find( "lantern1" );
			lanternLight = GameObject.Find( "Lantern Light 1" );
			// Places the particles 0.5 units above the blue platform's position; a platform at (4,
			// 1, -2) gives (4, 1.5, -2). The green and red branches do the same for torch2 and
			// torch3.
			TorchParticleOutside.transform.position = new Vector3( ( torch1OutsideLocation.transform.position.x ), ( torch1OutsideLocation.transform.position.y + 0.5f ), ( torch1OutsideLocation.transform.position.z ) );
		}
		else if (transform.name == "torch2") {
			tex = GameObject.Find( "TorchOn2" ).guiTexture;
			lantern = GameObject.Find( "lantern2" );
			lanternLight = GameObject.Find( "Lantern Light 2" );
			TorchParticleOutside.transform.position = new Vector3( ( torch2OutsideLocation.transform.position.x ), ( torch2OutsideLocation.transform.position.y + 0.5f ), ( torch2OutsideLocation.transform.position.z ) );
		}
		else if (transform.name == "torch3") {
			tex = GameObject.Find( "TorchOn3" ).guiTexture;
			lantern = GameObject.Find( "lantern3" );
			lanternLight = GameObject.Find( "Lantern Light 3" );
			TorchParticleOutside.transform.position = new Vector3( ( torch3OutsideLocation.transform.position.x ), ( torch3OutsideLocation.transform.position.y + 0.5f ), ( torch3OutsideLocation.transform.position.z ) );
		}
	}
}
