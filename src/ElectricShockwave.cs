/*
 * Each time the object is enabled, it waits autoDisableAfter seconds (two by default) and then
 * deactivates itself.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ElectricShockwave : MonoBehaviour {
	public float autoDisableAfter = 2.0f;
	


	
	public void  OnEnable () {
		StartCoroutine(DeactivateCoroutine(autoDisableAfter));
	}
	
	public IEnumerator DeactivateCoroutine ( float t ) {
		yield return new WaitForSeconds(t);
		gameObject.SetActive(false);
	}
}
