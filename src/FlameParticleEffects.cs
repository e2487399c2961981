/*
 * Each frame, draws live flame particles toward the emitter's x and shifts them by the player's
 * last-frame y movement, so the flame trails and follows the player.
 */
using UnityEngine;

public class FlameParticleEffects : MonoBehaviour
{
	public Player player;
	private ParticleSystem ps;
	
	// Use this for initialization
	void Start ()
	{
		ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		
		int count = ps.GetParticles(particles);
		for (int i = 0; i < count; i ++)
		{
			
			// startLifetime minus lifetime is the particle's age, so the factor is (remaining
			// fraction)/10. A new particle moves 10% of the gap, one near death almost none.
			float xPosLag = Mathf.Lerp(particles[i].position.x, transform.position.x, (1-(particles[i].startLifetime - particles[i].lifetime)/particles[i].startLifetime)/10);
			particles[i].position = new Vector3(xPosLag, particles[i].position.y + player.prevFrameYmovement, particles[i].position.z);
		}
		ps.SetParticles(particles, count);
	}
}
