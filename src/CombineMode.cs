/// <summary>
/// Names three combine modes, Max, Min and Intensity, numbered zero to two.
/// </summary>
public enum CombineMode
{
	Max = 0,
	Min = 1,
	Intensity = 2,
}
