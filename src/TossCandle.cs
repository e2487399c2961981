/*
 * A short-lived hazard that destroys itself 0.1 seconds after Start. A player touching it first is
 * launched at trapVelocity 15 upward and 15 to one side.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TossCandle : MonoBehaviour{

private GameObject player;
private Player playerScript;
private int knockbackSide;

IEnumerator Start(){

	player = GameObject.Find ("Player");
	playerScript = player.GetComponent<Player>();
	
	yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
}

void OnTriggerEnter(Collider hit){
	if(hit.gameObject.name == "Player"){
	
		
			// The integer Range excludes its maximum, so this is 0 or 1, a coin flip for
			// direction.
			knockbackSide=Random.Range(0,2);
			
			if( knockbackSide == 1){
			
			playerScript.trapVelocity.x=15;
			}
				else{
					playerScript.trapVelocity.x=-15;
				
			}
			
			playerScript.trapVelocity.y=15;
			
			
		
	}

}
}
