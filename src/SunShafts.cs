/*
 * Declares two setting enums, each numbered from zero in declaration order.
 */
using UnityEngine;

public enum ShaftsScreenBlendMode
{
	Screen = 0,
	Add = 1,
}

public enum SunShaftsResolution
{
	Low = 0,
	Normal = 1,
	High = 2,
}
