using UnityEngine;

/// <summary>
/// Same as CollisionDestroy, but it also spawns tossCandle and hides its renderer instead of
/// turning a light off.
/// </summary>
[System.Serializable]
public class CollisionDestroyTossCandle : MonoBehaviour
{
	//Private accessible Data
	private ParticleSystem ps;

	private Behaviour halo;
	
	//Public Accessible Data
	public float time;

	public GameObject destroyParticle;
	public GameObject tossCandle;

	private float destroyTime;

	private bool destroyIt;

	
	// Use this for initialization
	public virtual void Start ()
	{
		ps = (ParticleSystem)GetComponent(typeof(ParticleSystem));	
		halo = (Behaviour)GetComponent("Halo");
		destroyTime = Time.time + time;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{

		//Conditional statement to destroy the object when collided
		if (ps)
		{
			if (!ps.IsAlive() && destroyIt == true)
				Destroy (gameObject);

			// A collision clears ps.loop, so the timeout path is skipped after a hit.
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

	/// <summary>
	/// The collider goes off on the first hit, as in CollisionDestroy, so tossCandle spawns once.
	/// </summary>
	public virtual void OnCollisionEnter ()
	{
		gameObject.collider.enabled = false;

		if (destroyParticle != null)	
		{
			Instantiate(destroyParticle, 
			                                              new Vector3(transform.position.x, 
			                                                          transform.position.y , 
			                                                          transform.position.z - 0.25f), 
			                                                          Quaternion.identity);
		}


		if (tossCandle != null)
		{
			Instantiate(tossCandle, transform.position, Quaternion.identity);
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
		}
		
		if (halo)
			halo.enabled = false;

		// Set even without a particle system, but Update only checks it when ps exists.
		destroyIt = true;

		gameObject.renderer.active = false;
	}
}
