/*
 * Platform that shuttles between its starting position and DestinationSpot, but only while
 * platformActivated is true; nothing in this class sets that field. Once active it moves Speed
 * units per second toward the end that Switch selects. At either end Pause stops the audio, waits
 * waitTime seconds, flips Switch and plays the audio again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovePlatTurnOn : MonoBehaviour {
	
	public Transform DestinationSpot;
	public Transform Platform;
	public Transform ActivateBox;
	public ParticleSystem directionLight1;
	public ParticleSystem plaformDirLight;
	public float Speed;
	public bool Switch;
	public float waitTime;
	
	private Vector3 OriginSpot;
	
	public bool platformActivated = false;
	
	
	public void Start ()
	{
		OriginSpot = transform.position;
		
		// Unparenting keeps the box and marker in place while this transform travels.
		ActivateBox.parent = null;
		DestinationSpot.parent = null;
	}
	
	public void Update () {
	
		if(platformActivated == true)
		{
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
			
			// The particle colours show state: red when Speed is 0 and green when it is positive.
			// A negative Speed leaves the colours unchanged.
			if (Speed == 0)
			{
				directionLight1.startColor = Color.red;
				plaformDirLight.startColor = Color.red;
			}
			
			else if(Speed > 0)
			{
				directionLight1.startColor = Color.green;
				plaformDirLight.startColor = Color.green;
			}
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
