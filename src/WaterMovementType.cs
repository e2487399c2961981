/// <summary>
/// Four water movement kinds, directional, island, flowmap and still, numbered zero to three.
/// </summary>
public enum WaterMovementType
{
	directional = 0,
	island = 1,
	flowmap = 2,
	still = 3,
}
