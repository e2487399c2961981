/*
 * Moves Cloud back and forth between CloudOrigin and CloudDestination by Speed/100 units per
 * physics step and turns around at either end. For example, a Speed of 5 moves it 0.05 units per
 * step. Children are detached every step.
 */
using UnityEngine;

[System.Serializable]
public class MoveRainCloud : MonoBehaviour {
	
	public Transform CloudDestination;
	public Transform CloudOrigin;
	public Transform Cloud;
	public float Speed;
	public bool Switch;
		
	//parental control for extra options
	public void FixedUpdate () {
	transform.DetachChildren();
	
	//switches direct based on being in target
	if(Cloud.position == CloudDestination.position)
		Switch = true;
	
	if(Cloud.position == CloudOrigin.position)
		Switch = false;
	
		if(Switch == true)
			Cloud.position = Vector3.MoveTowards (Cloud.position, CloudOrigin.position, Speed/100);
		else
			Cloud.position = Vector3.MoveTowards (Cloud.position, CloudDestination.position, Speed/100);
	}
}
