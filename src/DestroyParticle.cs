[System.Serializable]
public class DestroyParticle : UnityEngine.MonoBehaviour
{
	private UnityEngine.ParticleSystem ps;
	public virtual void Start()
	{
		ps = (UnityEngine.ParticleSystem)GetComponent(typeof(UnityEngine.ParticleSystem));
	}
	public virtual void Update()
	{
		// Destroys the object once every particle has finished; objects without a ParticleSystem
		// are kept.
		if (((bool)ps) && (!ps.IsAlive()))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
