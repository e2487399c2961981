/*
 * Fades its audio in at a random pitch and destroys the object once its particle system is no
 * longer alive; contact with a horizontal or vertical fireball hides the halo, stops emission and
 * looping, disables the collider and fades the audio out.
 */
using UnityEngine;

[System.Serializable]
public class FireballDestroy : MonoBehaviour{
	private ParticleSystem ps;
	private bool volumeUp = true;
	private Behaviour halo;
	public void Start(){
		ps = GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		audio.volume = 0;
		audio.pitch = Random.Range(1f, 2f);
		halo = (Behaviour) GetComponent("Halo");
	}
	public void Update(){
		if (ps && !ps.IsAlive())
		{
			Destroy(gameObject);
		}
		if (audio.volume < 0.5f && volumeUp)
		{
			// Starting from zero, this reaches about 0.5 in ten frames.
			audio.volume += 0.05f;
		}
		else if (!volumeUp)
		{
			audio.volume -= 0.05f;
		}
	}
	public void OnTriggerEnter(Collider hit){
		if (hit.gameObject.name == "Fireball Horizontal" || hit.gameObject.name == "Fireball Vertical")
		{
			halo.enabled = false;
			volumeUp = false;
			ps.loop = false;
			ps.enableEmission = false;
			gameObject.collider.enabled = false;
		}
	}
}
