using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaterSpoutTrap : MonoBehaviour
{
	public float TimeOn = 1; //How long the time the water spout sprayes
	public float TimeOff = 1; //how long the time lapses before it sprays again
	public int damage; //the amount of damage the player receives
	public float playerDamageRate = 0.5f; //the waiting time between applying damage to the player
	public bool activate = true; //activated by external button or if it has a button in its children

	private int particleEmissionOriginal; //the setting for the original amount of water particles to be released
	private bool waterOff = true; //activate start danger
	private GameObject player; //to get the player who needs to be damaged
	private bool waterIsOn; //if the water is on and is currently damaging the player
	private Transform water; //to get a reference for the water child gameobject
	private float audioVolumeOriginal; //to get the orignal volume of audio
	private object playerScript; //to get the player script
	private activateObject activateScript;	//to get the activate script

	public void Start ()
	{
		player = GameObject.Find("Player"); //get the player
		playerScript = player.GetComponent("Player"); //get the player script
		activateScript = GetComponent(typeof(activateObject)) as activateObject; //initialize the activateScript
		particleEmissionOriginal = (int)transform.particleSystem.emissionRate; //set the amount of particles for the spout
		water = transform.FindChild ("Water Start Particle"); //find the child
		audioVolumeOriginal = audio.volume; //find the original audio volume
	}

	public void Update ()
	{
		// The timed cycle runs only while TimeOff is above 0; waterOff keeps a second cycle from
		// starting until the current one has finished its off wait.
		if(TimeOff > 0 && waterOff == true) //if the time off is greater than 0 then turn on water which is when the player has a chance to damage the player
			StartCoroutine(TurnWaterOn()); //start the coroutine
		else if (TimeOff == 0) //for continous water
		{
			// Checking the emission rate makes each switch run once per change rather than every
			// frame.
			if(activateScript.activate == false && water.particleSystem.emissionRate > 0) //water should be off when the button is off
			{
				water.particleSystem.emissionRate = 0;
				transform.collider.enabled = false;
				particleSystem.emissionRate = 0;
			}
			if(activateScript.activate  == true && water.particleSystem.emissionRate == 0) //water should be on when the button is actived
			{
				water.particleSystem.emissionRate = 8;
				transform.collider.enabled = true;
				particleSystem.emissionRate = particleEmissionOriginal;		
			}
		}
	}

	/// <summary>
	/// One cycle lasts 1.5 + TimeOn + 0.15 + TimeOff seconds; with the defaults that is 1.5 + 1 +
	/// 0.15 + 1 = 3.65 seconds.
	/// </summary>
	public IEnumerator TurnWaterOn() //a coroutine to turn the water on
	{
		waterOff = false; //set the bool so that this coroutine cannot be run again until the water is turn off
		water.particleSystem.emissionRate = 8; //this is the pre-water coming out to smooth out the transition from water to no water
		// During this warm-up only the pre-water shows and the collider is still off, so the
		// player takes no damage yet.
		yield return new WaitForSeconds(1.5f); //wait for a bit before the water can damaging the player
		
		audio.volume = audioVolumeOriginal; //turn on the audio
		transform.collider.enabled = true; //turn on the collider
		particleSystem.emissionRate = particleEmissionOriginal; //turn on the particle effect

		yield return new WaitForSeconds(TimeOn); //wait for the time duration for the water spout to turn off
		
		water.particleSystem.emissionRate = 0; //turn off the pre-water
		transform.collider.enabled = false; //turn off the collider
		particleSystem.emissionRate = 0; //turn off the particle
		
		// The collider is already off here, so the short audio tail does no damage.
		yield return new WaitForSeconds(0.15f); //wait for a bit before killing the audio (smooth transition from audio to no audio)
		audio.volume = 0; //set the volume to 0
		
		yield return new WaitForSeconds(TimeOff); //wait for the time duration for the water spout to turn back on again
		waterOff = true; //reset the bool so that this coroutine can be run
	}

	public void OnTriggerStay(Collider hit) //when the player is staying in the trigger field of the water, then do damage
	{
		// waterIsOn limits damage to one hit per playerDamageRate seconds while the player stands
		// in the trigger; with 0.5 that is at most two hits a second.
		if(hit.gameObject.name == "Player" && waterIsOn == false && ((Player)playerScript).CanDamage == true) //if player is in the field and is not being damaged
			StartCoroutine(damagePlayer()); //start the damage player coroutine
	}

	public IEnumerator damagePlayer() //a coroutine to damage the player
	{
		waterIsOn = true; //set the bool so that the player cannot be hurt in the next frame because that would mean instantaneous damage
		((Player)playerScript).DamageAmount(damage,false); //damage the player the amount of damage

		yield return new WaitForSeconds(playerDamageRate); //wait for the next time to damage the player again
		waterIsOn = false; //reset the bool so that the player can be damaged again when he is in the trigger of water
	}

	/// <summary>
	/// Called from a switch; it only sets the flag, and Update turns the water on in the next frame
	/// when TimeOff is 0.
	/// </summary>
	public void activateYes()
	{
		activateScript.activate = true;
		// The random pitch makes repeated activations sound a little different.
		audio.pitch = Random.Range(0.8f,1.1f);
		audio.volume = audioVolumeOriginal;
	}

	public void activateNo()
	{
		activateScript.activate = false;
		audio.volume = 0;
	}
}
