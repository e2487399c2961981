using UnityEngine;

/// <summary>
/// The bloom demo's main cube. The orbiting cubes read its glowColor through SENBDLGlobal.mainCube,
/// so it registers itself there.
/// </summary>
public class SENBDLMainCube : MonoBehaviour
{
	public Color glowColor;

	void Awake()
	{
		SENBDLGlobal.mainCube = this;
	}
}
