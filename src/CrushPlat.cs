[System.Serializable]
public class CrushPlat : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform DestinationSpot;
	public UnityEngine.Transform OriginSpot;
	public UnityEngine.Transform Platform;
	public float Speed;
	public bool Switch;
	public virtual void FixedUpdate()
	{
		// The endpoints are detached so they stay fixed in the world instead of moving with this
		// object.
		OriginSpot.parent = null;
		DestinationSpot.parent = null;
		if (transform.position == DestinationSpot.position)
		{
			Switch = true;
		}
		if (transform.position == OriginSpot.position)
		{
			Switch = false;
		}
		if (Switch)
		{
			// A Speed of 50 gives 0.5 units per step.
			transform.position = UnityEngine.Vector3.MoveTowards(transform.position, OriginSpot.position, (Speed / 100));
		}
		else
		{
			{
				transform.position = UnityEngine.Vector3.MoveTowards(transform.position, DestinationSpot.position, (Speed / 100));
			}
		}
	}
}
