/*
 * Lets the player pick up a glass piece while overlapping this trigger. It plays this object's own
 * AudioSource, bursts destroyPartical and deactivates glassObject only once, because the found
 * flag blocks every later frame.
 */
using UnityEngine;

[System.Serializable]
public class StainedGlassGet : MonoBehaviour {
	public AudioSource getGlassSound;
	public ParticleSystem destroyPartical;
	public GameObject glassObject;
	GUITexture stainedGlass;
	bool stainedGlassFound;

	public virtual void Start(  ) {}

	public virtual void OnTriggerStay( Collider hit ) {
		if ( hit.gameObject.name == "Player" && !stainedGlassFound && glassObject.transform.active == true ) {
			audio.Play();
			stainedGlassFound = true;
			destroyPartical.Play();
			glassObject.active = false;
		}
	}

	public virtual void Main(  ) {}
}
