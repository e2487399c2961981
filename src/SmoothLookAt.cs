/*
 * Turns this object toward target late in each frame, easing with Slerp or snapping with LookAt.
 * It freezes any rigidbody's rotation.
 */
using System;
using UnityEngine;
[AddComponentMenu("Camera-Control/Smooth Look At")]
[Serializable]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	public float damping;

	public bool smooth;

	public SmoothLookAt()
	{
		damping = 6;
		smooth = true;
	}

	public virtual void LateUpdate()
	{
		if (target)
		{
			if (smooth)
			{
				Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);
				// The fraction is deltaTime times damping: at 60 fps, 0.0167 × 6 ≈ 0.1 of the
				// remaining angle per frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(target);
			}
		}
	}

	public virtual void Start()
	{
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}

	public virtual void Main()
	{
	}
}
