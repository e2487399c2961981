/*
 * Makes the lava pulse in height. Each physics step sets the y scale to originalYScale ×
 * height^sin(time × rate), so with height 2 it swings between half and double its starting height.
 */
using System;
using UnityEngine;

[Serializable]
public class LavaRaise : MonoBehaviour 
{
	public float rate;
	public float height;
	
	private float originalPosition;
	private float originalPositionMelt;
	private float originalYScale;
	private float originalYScaleMelt;
	private Vector3 scale ;
	private Transform meltTrigger;
	
	
	void Start()
	{
		meltTrigger = transform.FindChild("Melt Trigger");
		
		// Bottom edge of the lava; FixedUpdate re-centres on it so the lava grows upward from a
		// fixed base.
		originalPosition = transform.localPosition.y - transform.localScale.y/2;
		originalPositionMelt = meltTrigger.localPosition.y - meltTrigger.localScale.y/2;
		
		originalYScale = transform.localScale.y;
		originalYScaleMelt = meltTrigger.localScale.y;
	
		// Detached so the melt trigger is not stretched by the lava's scale changes.
		transform.DetachChildren();
	}
	
	void FixedUpdate()
	{
		float waveScaleY = originalYScale * Mathf.Pow(height, Mathf.Sin(Time.time * rate));
		int i;
		for (i=0;i<3;i++)
			scale[i] = waveScaleY;
		
		Vector3 newScale = transform.localScale;
		newScale.y = scale.y;
		transform.localScale = newScale;
		Vector3 newPosition = transform.localPosition;
		newPosition.y = originalPosition + transform.localScale.y/2;
		transform.localPosition = newPosition;
		
		if (height > 1)
		{
			Vector3 meltPosition = meltTrigger.localPosition;
			// While height is above 1, the melt trigger follows 3 units above the lava's centre.
			meltPosition.y = transform.localPosition.y + 3;
			meltTrigger.localPosition = meltPosition;
		}
	}
}
