/*
 * Static fields shared program-wide: a rotation, a main cube and a time scale.
 */
using UnityEngine;

public static class SENBDLGlobal
{
	public static Quaternion sphereOfCubesRotation;
	public static SENBDLMainCube mainCube;
	public static float timeScale;
}
