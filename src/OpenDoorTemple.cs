/*
 * Temple door that opens once when the Player enters and the TorchLightC on each of the three
 * torch objects reports OpenChest. It plays in-open-slowly and the DoorOpen clip at half volume.
 * Otherwise each entry shows copies of whichever map messages are assigned, and leaving the
 * trigger destroys them.
 */
using UnityEngine;

[System.Serializable]
public class OpenDoorTemple : MonoBehaviour {
	
	public AudioClip DoorOpen;
	public AudioClip DoorClose;
	
	public GUIText MapMessageBefore1;
	public GUIText MapMessageBefore2;
	
	private GUIText Clone1;
	private GUIText Clone2;
	
	private bool doorOpened = false;
	
	private GameObject torch1;
	private GameObject torch2;
	private GameObject torch3;
	
	public void Start () {
		torch1 = GameObject.Find ("torch1");
		torch2 = GameObject.Find ("torch2");
		torch3 = GameObject.Find ("torch3");
	}
	
	public void OnTriggerEnter (Collider hit) {
		// The TorchLightC components are looked up on every entry rather than kept from Start, so
		// torch1 to torch3 must exist at that moment.
		if(hit.gameObject.name == "Player" && doorOpened == false && 			((TorchLightC)torch1.GetComponent (typeof (TorchLightC))).OpenChest == true && 			((TorchLightC)torch2.GetComponent (typeof (TorchLightC))).OpenChest == true && 			((TorchLightC)torch3.GetComponent (typeof (TorchLightC))).OpenChest == true)
		{
			animation.Play("in-open-slowly");
			AudioSource.PlayClipAtPoint(DoorOpen, transform.position, 0.5f);
			doorOpened = true;
		}
		
		else if(hit.gameObject.name == "Player" && doorOpened == false && Clone1 == null)
		{
			// The Clone1 == null test in the condition stops a new entry from adding another copy
			// while the first is still on screen.
			if (MapMessageBefore1 != null)
				Clone1 = (GUIText)Instantiate(MapMessageBefore1);
			if (MapMessageBefore2 != null)
				Clone2 = (GUIText)Instantiate(MapMessageBefore2);
		}
		
	}
	
	public void OnTriggerExit () {
		Destroy(Clone1);
		Destroy(Clone2);
	}
}
