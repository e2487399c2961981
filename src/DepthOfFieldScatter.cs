/*
 * Declares three setting enums. BokehDestination's combined value equals Background plus
 * Foreground.
 */
using UnityEngine;

public enum Dof34QualitySetting
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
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
