/*
 * Drives the body along x at Speed and reverses it once it is travelDistance from where it
 * started.
 */
using UnityEngine;

[System.Serializable]
public class RainMove : MonoBehaviour {
	public float Speed;
	public int travelDistance;
	GameObject player;
	int knockbackSide;
	Vector3 startingPosition;
	Vector2 velocity;
	Vector2 originalVelocity;
	bool Switch;

	public virtual void Start(  ) {
		player = GameObject.Find( "Player" );
		startingPosition = transform.position;
		velocity.x = Speed;
		originalVelocity.x = velocity.x;
	}

	public virtual void Update(  ) {
		rigidbody.velocity = velocity;
		var distance = Vector3.Distance( transform.position, startingPosition );
		// Switch blocks repeated flips until the body is back within range. With travelDistance 5
		// it swings between start x−5 and start x+5.
		if ( ( distance >= travelDistance ) && Switch == false ) {
			Switch = true;
			velocity.x = ( velocity.x * -1 );
			originalVelocity.x = velocity.x;
		}
		else if ( ( distance < travelDistance ) && Switch == true ) {
			Switch = false;
		}
	}

	public virtual void Main(  ) {}
}
