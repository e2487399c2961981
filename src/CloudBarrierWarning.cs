using UnityEngine;
using System.Collections;

[System.Serializable]
public class CloudBarrierWarning : MonoBehaviour {
	
	float nextFlash;
	Color cloudOriginalColor;
	
	// Use this for initialization
	public virtual void Start () {
		
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		// nextFlash starts at 0, so the first flash runs on the first frame.
		if(Time.time >= nextFlash)
		{
			StartCoroutine(changeColor());
			// The integer Random.Range gives 2, 3 or 4 seconds between flash starts.
			nextFlash = Time.time + Random.Range(2,5);
		}
	}
	
	/// <summary>
	/// Three on and off blinks of 0.05 seconds each, 0.3 seconds in all, ending with the renderer
	/// hidden.
	/// </summary>
	public virtual IEnumerator changeColor(){
		transform.renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		transform.renderer.enabled = false;
		yield return new WaitForSeconds(0.05f);
		transform.renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		transform.renderer.enabled = false;
		yield return new WaitForSeconds(0.05f);
		transform.renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		transform.renderer.enabled = false;
		yield return new WaitForSeconds(0.05f);
	}
}
