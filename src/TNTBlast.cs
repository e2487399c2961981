/*
 * Each frame it unparents the origin and destination markers. It moves the left and right blast
 * pieces toward their destinations, and detaches their children once any piece reaches either
 * destination.
 */
using UnityEngine;
using System;

[Serializable]
public class TNTBlast : MonoBehaviour
{
	public Transform BlastDestinationL;
	public Transform BlastDestinationR;
	public Transform BlastOrigin;
	public Transform BlastLeft;
	public Transform BlastRight;
	public float Speed;
	public virtual void Update()
	{
		BlastOrigin.parent = null;
		BlastDestinationL.parent = null;
		BlastDestinationR.parent = null;
		// The step is per frame and not scaled by time, so Speed 10 moves 0.1 units each frame.
		BlastLeft.position = Vector3.MoveTowards(
			BlastLeft.position,
			BlastDestinationL.position,
			Speed / 100);
		BlastRight.position = Vector3.MoveTowards(
			BlastRight.position,
			BlastDestinationR.position,
			Speed / 100);
		if (BlastLeft.position == BlastDestinationL.position || BlastRight.position == BlastDestinationR.position || BlastLeft.position == BlastDestinationR.position || BlastRight.position == BlastDestinationL.position)
		{
			BlastLeft.DetachChildren();
			BlastRight.DetachChildren();
		}
	}

	public virtual void Main()
	{
	}
}
