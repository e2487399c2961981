/*
 * Plays the intro story as timed captions on two GUIText lines. Start runs as a coroutine that
 * shows each caption for three seconds, then blanks both lines for three seconds before the next
 * one. With eleven captions and the opening wait, the sequence lasts 3 + 11 × 6 = 69 seconds and
 * ends with both lines empty.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class IntroTextDisplay : MonoBehaviour 
{ 
	public GUIText message1, message2;
	private object Clone1,Clone2;
	IEnumerator Start(){
		// Opening delay before the first caption. WaitForSeconds counts scaled time, so a
		// timeScale of 0 would hold the sequence.
		yield return new WaitForSeconds(3);
		message1.text = "In a time not so long ago";
		message2.text = "the land basked in the light.";
		yield return new WaitForSeconds(3);
		// Setting text to null blanks the line, which makes the gap between captions.
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "It's wonderous glow gave life";
		message2.text = "and the land prospered.";
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "But all good things eventually see their end.";
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "A mysterious event set about";
		message2.text = "exstinquishing all the light across the land.";
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "Whether by rain or wind, soon no light";
		message2.text = "could be found and darkness settled upon the land.";
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "But wait...";
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "Hope remains...";
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "A long candle, the last of it's kind";
		message2.text = "still burns with life.";
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "This is where our adventure begins.";
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "The fate of this land rests with";
		message2.text = "this alone adventurer.";
		yield return new WaitForSeconds(3);
		message1.text = null;
		message2.text = null;
		yield return new WaitForSeconds(3);
		message1.text = "Find the lost candles and bring back life";
		message2.text = "to this once great land!";
		yield return new WaitForSeconds(3);
		// Final clear; the coroutine then ends and the component does nothing more.
		message1.text = null;
		message2.text = null;
	} 
}
