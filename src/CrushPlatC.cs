/*
 * Kills the player outright by setting health to zero when the player's collider enters this
 * trap's trigger.
 */
using UnityEngine;

public class CrushPlatC : BaseTrap {
	
	
	void OnTriggerEnter(Collider other){
		if(other == player.collider)
		{
			player.healthCur = 0;
		}
	}
}
