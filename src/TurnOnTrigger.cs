/*
 * Activates the child named "Event" when an object named Player enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class TurnOnTrigger : MonoBehaviour
{
	Transform @event;
	
	public virtual void Start()
	{
		@event = transform.FindChild( "Event" );
	}
	
	public virtual void OnTriggerEnter( Collider hit )
	{
		if (hit.name == "Player") {
			@event.active = true;
		}
		
	}
}
