using UnityEngine;

/// <summary>
/// Either a collision or the lifetime "time" ends the object; both turn the emitter off.
/// </summary>
[System.Serializable]
public class CollisionDestroy : MonoBehaviour
{
	//Private accessible Data
	private ParticleSystem ps;
	private Behaviour halo;
	
	//Public Accessible Data
	public float time;
	public GameObject destroyParticle;
	public GameObject explodeParticle;
	private float destroyTime;
	private bool destroyIt;
	private Light objectLight;
	
	// Use this for initialization
	public virtual void Start ()
	{
		ps = (ParticleSystem)GetComponent(typeof(ParticleSystem));	
		halo = (Behaviour)GetComponent("Halo");
		// With time at 0 the timeout branch fires on the first Update when the system is looping.
		destroyTime = Time.time + time;
		
		objectLight = (Light)transform.GetComponent(typeof(Light));
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{

		//Conditional statement to destroy the object when collided
		if (ps)
		{
			// After a collision the object waits until the remaining particles are gone before it
			// is destroyed.
			if (!ps.IsAlive() && destroyIt == true)
				Destroy (gameObject);

			// ps.loop doubles as a flag: a collision sets it false, so the timeout cannot fire
			// twice.
			if (Time.time >= destroyTime && ps.loop == true)
			{
				if (destroyParticle != null)
				{
					Instantiate(destroyParticle, 
					                                              new Vector3(transform.position.x, 
					                                              			transform.position.y , 
					                                              			transform.position.z - 0.25f), 
					                                              				Quaternion.identity);
					
				}
				
				ps.loop = false;
				ps.enableEmission = false;
				
				if (halo)
					halo.enabled = false;
				gameObject.collider.enabled = false;
				
				Destroy (gameObject);
			}

		}

	}

	public virtual void OnCollisionEnter ()
	{
	
		//Make this passed because it already colliide
		gameObject.collider.enabled = false;

		//if there is an instance of an explode particle.
		if(explodeParticle)
			//Instantiate the particle, at the position of this game object, with no change in rotation.
			Instantiate(explodeParticle, transform.position, Quaternion.identity);

		if (destroyParticle != null)
		{
			Instantiate(destroyParticle, 
			                                              new Vector3(transform.position.x, 
			                                                          transform.position.y , 
			                                                          transform.position.z - 0.25f), 
			                                                          Quaternion.identity);
			
		}
		
		if(audio != null)
		{
			audio.pitch = Random.Range(0.4f, 0.8f);
			audio.Play ();
		}
		
		
		//Conditional, if the ps variable is true.
		if(ps)
		{
			ps.loop = false;
			ps.enableEmission = false;

			//Conditional, if the objectLight variable is true.
			if (objectLight)
				objectLight.enabled = false;

			// destroyIt is only set when a particle system exists; without one this object is
			// never destroyed here.
			destroyIt = true;
		}

		if (halo)
			halo.enabled = false;
	}
}
