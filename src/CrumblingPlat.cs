[System.Serializable]
public class CrumblingPlat : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject Disappear;
	public UnityEngine.GameObject Debris;
	public UnityEngine.GameObject platform;
	public UnityEngine.ParticleSystem crumbleTell;
	public float DestroyTime;
	public float ReappearTime;
	public bool soundplayed = false;
	public virtual void Start()
	{
		soundplayed = false;
	}
	public virtual void Update()
	{
		// For a parent y scale of 2, the local y becomes 0.25, and 0.25 × 2 = 0.5.
		float scaleFix = 0.5f / transform.parent.localScale.y;
		UnityEngine.Vector3 temp1 = transform.localScale;
		temp1.y = scaleFix;
		transform.localScale = temp1;
	}
}
