/// <summary>
/// Chooses between a Dynamic shadowmap (zero) and a Static one (one) for light shafts.
/// </summary>
public enum LightShaftsShadowmapMode
{
	Dynamic = 0,
	Static = 1,
}
