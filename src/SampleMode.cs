/// <summary>
/// Three sampling modes, Reguar, Randomize and URotate, numbered zero to two.
/// </summary>
public enum SampleMode
{
	Reguar = 0,
	Randomize = 1,
	URotate = 2,
}
