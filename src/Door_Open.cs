[System.Serializable]
public class Door_Open : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform DestinationSpot;
	public UnityEngine.Transform OriginSpot;
	public UnityEngine.Transform Trigger;
	public virtual void Start()
	{
		// Detaching keeps the spots and the trigger fixed in the world while the door moves.
		OriginSpot.parent = null;
		DestinationSpot.parent = null;
		Trigger.parent = null;
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			{
				UnityEngine.Debug.Log("hit!");
				transform.position = UnityEngine.Vector3.MoveTowards(transform.position, DestinationSpot.position, 0.5f);
			}
		}
	}
	public virtual void OnTriggerExit()
	{
		UnityEngine.Debug.Log("exit!");
		transform.position = UnityEngine.Vector3.MoveTowards(transform.position, OriginSpot.position, 0.5f);
	}
}
