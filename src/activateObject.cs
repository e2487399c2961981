/*
 * Holds only a public activate flag, which is true by default.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class activateObject : MonoBehaviour
{
	public bool activate;

	public activateObject()
	{
		activate = true;
	}
}
