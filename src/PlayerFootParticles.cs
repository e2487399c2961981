/*
 * Declares a six-step Quality scale with spaced integer values, and three foot types.
 */
using UnityEngine;

public enum Quality
{
	Lowest = 100,
	Poor = 190,
	Low = 200,
	Medium = 210,
	High = 300,
	Highest = 500
}

public enum FootType
{
	Player,
	Mech,
	Spider
}
