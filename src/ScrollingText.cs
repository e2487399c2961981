/*
 * Hides the candle light and stops its flame emitting, then two seconds later sets the light range
 * to 16 and turns emission back on.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class ScrollingText : MonoBehaviour
{
	public float speed;

	public bool crawling;

	public Light candleLight;

	public ParticleSystem candleFlame;

	public ScrollingText()
	{
		this.speed = (float)(1.0 / 5.0);
	}

	public virtual IEnumerator Start()
	{
		GUIText tc = (GUIText)this.GetComponent(typeof(GUIText));
		string creds = "Remember...Light is life";
		this.candleLight.range = 0;
		this.candleFlame.enableEmission = false;
		// Start is a coroutine here, so this wait delays only the rest of this startup.
		yield return new WaitForSeconds(2);
		this.candleLight.range = 16;
		this.candleFlame.enableEmission = true;
		creds += "In a time not so long ago\n";
		creds += "agaga";
	}

	public virtual void Main()
	{
	}
}
