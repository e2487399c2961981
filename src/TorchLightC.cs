/*
 * Lights a torch when the player or a bullet clone enters its trigger. It plays the particles and
 * burn sound and widens the light. The first time only, it plays the start sound, flashes a UI
 * icon and adds to a static count shared by all torches.
 */
using UnityEngine;
using System.Collections;

public class TorchLightC : MonoBehaviour {
	public ParticleSystem TorchParticle;
	public ParticleSystem UIParticle;
	public Light lightOn;
	public AudioClip TorchStart;
	public AudioClip TorchUI;
	public AudioClip TorchBurn;
	public bool soundplayed;
	public bool UIsoundplayed;
	public bool OpenChest;
	public GUITexture tex;
	public static int TorchesLit;
	
	// Use this for initialization
	void Start () {
		soundplayed = false;
		UIsoundplayed = false;
		// Every torch's Start zeroes the shared count, so it goes back to zero each time a torch
		// starts.
		TorchesLit = 0;
	}
	
	IEnumerator Wait(float seconds) {
		yield return new WaitForSeconds(seconds);
	}
	
	/// <summary>
	/// As a coroutine, this trigger handler can pause between icon steps without blocking the
	/// frame.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.name == "Player" || hit.gameObject.name == "Bullet(Clone)")
		{
            TorchParticle.Play();
            UIParticle.Play();

			audio.PlayOneShot(TorchBurn, .7f);
			lightOn.range = 4f;
			
			if(soundplayed == false)
			{
				soundplayed = true;
				audio.PlayOneShot(TorchStart, .7f);
			}
			
			if(UIsoundplayed == false)
			{
				UIsoundplayed = true;
				OpenChest=true;
				tex.color = Color.grey;
				audio.PlayOneShot(TorchUI, .7f);
				// Yielding each wait makes the icon blink grey three times, 0.75 s apart.
				yield return StartCoroutine(Wait(.75f));
				tex.color = Color.clear;
				yield return StartCoroutine(Wait(.75f));
				tex.color = Color.grey;
				audio.PlayOneShot(TorchUI, .7f);
				yield return StartCoroutine(Wait(.75f));
				tex.color = Color.clear;
				yield return StartCoroutine(Wait(.75f));
				tex.color = Color.grey;
				audio.PlayOneShot(TorchUI, .7f);
				TorchesLit++;
			}
		}
	}
}
