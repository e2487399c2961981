using UnityEngine;

public class Fireball : MonoBehaviour {
	public Transform FireDestination;
	public Transform FireOrigin;
	public Transform Fire;
	
	public float Speed;
	
	public float Pause;
	
	public bool canFire=false;
	
	public Transform fireball;
	
	
	// Update is called once per frame
	void Update () {
		
		FireOrigin.parent = null; //Detaches the two objects from the parent object
		FireDestination.parent = null;							  // that way they don't affect the Fire object's
																  // transform.
		if(Fire.position == FireDestination.position) {
			// MoveTowards lands exactly on the destination without overshooting, so this equality
			// holds on arrival and restarts the path from the origin.
			Fire.position = FireOrigin.position;
			fireball.audio.pitch = Random.Range(.6f,1f);
		}
		
		Fire.position = Vector3.MoveTowards(Fire.position,FireDestination.position,Speed * Time.deltaTime);
		
	}
}
