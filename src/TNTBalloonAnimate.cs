/*
 * Makes a balloon bob up and down. It plays its animation at a random speed and sets the rigidbody
 * velocity every frame. That vertical velocity flips sign when the balloon moves beyond
 * travelDistance from its start.
 */
using UnityEngine;
using System;

[Serializable]
public class TNTBalloonAnimate : MonoBehaviour
{
	public float Speed = 2f;
	public int travelDistance = 2;
	private Vector3 startingPosition;
	private Vector2 velocity;
	private bool Switch;
	private float animationSpeed;
	private Vector2 originalVelocity;
	public virtual void Start()
	{
		animationSpeed = UnityEngine.Random.Range(0.25f, 0.5f);
		animation["TNT Balloon Animation"].speed = animationSpeed;
		animation.Play("TNT Balloon Animation");
		startingPosition = transform.position;
		velocity.y = Speed;
		originalVelocity.y = velocity.y;
	}

	public virtual void Update()
	{
		rigidbody.velocity = velocity;
		var distanceTraveled = Vector3.Distance(transform.position, startingPosition);
		// Switch allows only one flip per excursion. For example, with travelDistance 2, the next
		// flip needs the distance to drop below 2 first.
		if (distanceTraveled > travelDistance && !Switch)
		{
			Switch = true;
			velocity.y = velocity.y * -1;
			originalVelocity.y = velocity.y;
		}
		else if (distanceTraveled < travelDistance && Switch)
			Switch = false;
	}

	public virtual void Main()
	{
	}
}
