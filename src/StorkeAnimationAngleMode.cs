/// <summary>
/// Three angle modes, RotateLeft, RotateRight and Jitter, numbered zero to two.
/// </summary>
public enum StorkeAnimationAngleMode
{
	RotateLeft = 0,
	RotateRight = 1,
	Jitter = 2,
}
