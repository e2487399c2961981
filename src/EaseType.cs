using UnityEngine;

/// <summary>
/// Provides the possible ease types of a tween.
/// </summary>
public enum EaseType
{
	/// <summary>
	/// No ease.
	/// </summary>
	None = 0,
	
	/// <summary>
	/// Ease in only.
	/// </summary>
	In = 1,
	
	/// <summary>
	/// Ease out only.
	/// </summary>
	Out = 2,
	
	/// <summary>
	/// Ease in and out only.
	/// </summary>
	InOut = 3,
}
