/*
 * Platform that shuttles at Speed units per second between its starting position and a child
 * marker named Destination. Switch picks the direction: true goes back to the origin and false
 * goes to the destination. At either end Pause stops the looping audio, waits waitTime seconds,
 * sets Switch for the return trip and plays the audio again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovePlat : MonoBehaviour {
	
	public float Speed;
	public bool Switch;
	public float waitTime;
	
	private Transform DestinationSpot;
	private Transform Platform;
	private Transform CallBox1;
	private Transform CallBox2;
	private Vector3 OriginSpot;
	
	
	public void Start ()
	{
		Platform = transform.FindChild ("Platform Collision");
		CallBox1 = transform.FindChild ("Call Box 1");
		CallBox2 = transform.FindChild ("Call Box 2");
		DestinationSpot = transform.FindChild ("Destination");
		OriginSpot = transform.position;
		
		// Unparenting keeps the marker and the call boxes fixed in the world while this transform
		// moves.
		DestinationSpot.parent = null;
		CallBox1.parent = null;
		CallBox2.parent = null;
		
		audio.Play();
	}
	
	public void Update () {
	
		if(transform.position == DestinationSpot.position)
			StartCoroutine (Pause (true));
		else if(transform.position == OriginSpot)
			StartCoroutine (Pause (false));
		
		if(Switch == true)
		{
			transform.position = Vector3.MoveTowards( transform.position, OriginSpot, Speed * Time.deltaTime);
		}
		
		else if(Switch == false)
		{
			transform.position = Vector3.MoveTowards (transform.position, DestinationSpot.position, Speed * Time.deltaTime);
		}
	}
	
	public IEnumerator Pause (bool switchDir) {
		audio.Stop();
		
		yield return new WaitForSeconds (waitTime);
		Switch = switchDir;
		
		if (audio.isPlaying == false)
			audio.Play();
	}
}
