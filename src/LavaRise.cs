/*
 * Starts the default animation and sets the "Lava Rise" clip speed to Speed; a value of 2 plays it
 * twice as fast.
 */
using System;
using UnityEngine;

[Serializable]
public class LavaRise : MonoBehaviour 
{
	public float Speed;
	
	void Start ()
	{
		animation.Play();
		animation["Lava Rise"].speed = Speed;
	}
}
