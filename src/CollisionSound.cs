/// <summary>
/// Plays this object's audio at a random pitch from 0.9 to 1.1 when it collides, unless the sound
/// is already playing.
/// </summary>
[System.Serializable]
public class CollisionSound : UnityEngine.MonoBehaviour
{
	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		if (collision != null)
		{
			if (!GetComponent<UnityEngine.AudioSource>().isPlaying)
			{
				// Impacts slower than 1 unit per second stay silent.
				if (!(transform.GetComponent<UnityEngine.Rigidbody>().velocity.magnitude < 1))
				{
					GetComponent<UnityEngine.AudioSource>().pitch = UnityEngine.Random.Range(0.9f, 1.1f);
					GetComponent<UnityEngine.AudioSource>().Play();
				}
			}
		}
	}
}
