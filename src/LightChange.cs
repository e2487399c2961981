/*
 * Tints the candle light while the player is inside this trigger. Start keeps the light's original
 * colour, entering sets areaColor, and leaving restores the kept colour. The original is stored as
 * Color32, which rounds each channel to 8 bits.
 */
using System;
using UnityEngine;

[Serializable]
public class LightChange : MonoBehaviour
{
	public Color areaColor;
	
	private GameObject player;
	private object playerScript;
	private GameObject playerLight;
	private Color32 playerLightOriginal;
	
	void Start ()
	{
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		playerLight = GameObject.FindGameObjectWithTag("Candle Light");
		playerLightOriginal = playerLight.light.color;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.name== "Player")
		{
				playerLight.light.color = areaColor;
		}
	}
	
	void OnTriggerExit(Collider hit)
	{
		if(hit.gameObject.name== "Player")
		{
			playerLight.light.color = playerLightOriginal;
		}
	}
}
