/*
 * Defines two named mode values: Simple is zero and Advanced is one.
 */
using UnityEngine;

public enum ColorCorrectionMode
{
	Simple = 0,
	Advanced = 1,
}
