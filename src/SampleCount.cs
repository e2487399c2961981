/// <summary>
/// Sample counts three through six, each member's value equal to its count.
/// </summary>
public enum SampleCount
{
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
}
