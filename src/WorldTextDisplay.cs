/*
 * Shows a copy of message1 for two seconds each time the player enters this trigger.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class WorldTextDisplay : MonoBehaviour
{
	public GUIText message1;

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.name != "Player")
			return;
		Object.Destroy(Instantiate(message1), 2);
	}
}
