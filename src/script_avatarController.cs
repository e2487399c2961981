/*
 * Moves this object toward a target object through a three-state machine that Update dispatches on
 * every frame. In MOVING it steps toward _target at _speed units per second, then snaps onto the
 * target and switches to ARRIVED. In ARRIVED it clears isAtDestination and drops back to IDLE.
 * Other scripts choose the target with SetTarget and start movement by writing _currentState, or
 * they jump at once with PopToTarget.
 */
using UnityEngine;

public class script_avatarController : MonoBehaviour {
	public enum AVATAR_STATE{IDLE, MOVING, ARRIVED};
	public GameObject _target;
	public float _speed;
	public AVATAR_STATE _currentState;
	/// <summary>
	/// Once the distance is at or below this, MoveToTarget stops stepping and snaps exactly onto
	/// the target.
	/// </summary>
	float _clampDistance = 0.1f;
	public bool isAtDestination;
	public bool isDebugInformationActive;
	
	void Start () {
	
	}
	

	void Update () {
		switch (_currentState)
		{
		case AVATAR_STATE.IDLE:
				Idle();
			break;
		case AVATAR_STATE.ARRIVED:
				Arrive();
			break;
		case AVATAR_STATE.MOVING:
				MoveToTarget();
			break;
		default:
				break;
		}
	}

	void OnGUI ()
	{
		if(isDebugInformationActive)
		{
			GUI.BeginGroup(new Rect(0,0,400,400));
			
			GUI.EndGroup();
		}
	}

	void Arrive()
	{
		if(isDebugInformationActive)
			Debug.Log("Avatar has arrived at target location!");
		// isAtDestination is set true on arrival, so it stays true only for the single frame
		// before this call.
		isAtDestination = false;
		_currentState = AVATAR_STATE.IDLE;
	}

	void Idle()
	{
		if(isDebugInformationActive)
			Debug.Log("Waiting for user input");
	}
	void MoveToTarget()
	{
		if(isDebugInformationActive)
			Debug.Log("Moving toward target");

		if (_target == null)
			return;

		//Get distance, set position
		float distance = Mathf.Abs(Vector3.Distance(transform.position ,_target.transform.position ));

		if(isDebugInformationActive)
			Debug.Log("Distance To Object: " + distance);
			

		//If position is approximately target position, snap to it
		if (distance > _clampDistance)
		{
			// MoveTowards never overshoots: at speed 5 and 0.02 s per frame, the avatar advances
			// 0.1 units per frame.
			transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, _speed * Time.deltaTime);
			
			if(isDebugInformationActive)
				Debug.Log("Target"+_target);
		}
		else
		{
			transform.position = _target.transform.position ;
			_currentState = AVATAR_STATE.ARRIVED;
			isAtDestination = true;
			return;
		}
	}

	public void PopToTarget()
	{
		if (_target == null)
			return;
		
		transform.position = _target.transform.position ;
		_currentState = AVATAR_STATE.ARRIVED;
		isAtDestination = true;
		
	}
	public void SetTarget(GameObject target)
	{
		_target = target;
	}

}
