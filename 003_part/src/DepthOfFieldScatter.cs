using UnityEngine;

public enum Dof34QualitySetting
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}

/// <summary>
/// Serialized fields store these numbers, so keep the values when editing.
/// </summary>
public enum DofResolution
{
	High = 2,
	Medium = 3,
	Low = 4,
}

public enum DofBlurriness
{
	Low = 1,
	High = 2,
	VeryHigh = 4,
}

public enum BokehDestination
{
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3,
}
