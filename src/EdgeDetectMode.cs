/*
 * Defines four named edge mode values, numbered zero through three in order.
 */
using UnityEngine;

public enum EdgeDetectMode
{
	TriangleDepthNormals = 0,
	RobertsCrossDepthNormals = 1,
	SobelDepth = 2,
	SobelDepthThin = 3,
}
