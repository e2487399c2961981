/*
 * Shows a timed start-of-level message. It disables the main camera, marks the player as game-over
 * and not damageable, then creates two text clones and fades the first one. After five seconds it
 * removes the clones and restores the player's flags.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class StartLevel : MonoBehaviour
{
	public Color Yellowcolor;
	public Color Whitecolor;
	public Color Graycolor;
	public string messageText1;
	public string messageText2;
	public GUIText message1;
	public GUIText message2;
	public GUITexture hintBackground;
	private GUIText Clone1;
	private GUIText Clone2;
	private GUITexture hintClone;
	private Camera MainCamera;
	private GameObject PlayerScript;

	public virtual IEnumerator Start()
	{
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		PlayerScript = GameObject.Find("Player");
		MainCamera.enabled = false;
		// The Player component is found by name and its properties are set by late binding, so
		// these names are checked only at run time.
		RuntimeServices.SetProperty(
			PlayerScript.GetComponent("Player"),
			"GameOver",
			true);
		RuntimeServices.SetProperty(
			PlayerScript.GetComponent("Player"),
			"CanDamage",
			false);
		// If Clone1 already exists, the whole sequence is skipped, including restoring the
		// player's flags.
		if (Clone1 == null)
		{
			// GUIText positions are in viewport space, so x 0.5 and y 0.75 put the text centred
			// horizontally and three quarters up the screen.
			Clone1 = (GUIText)Object.Instantiate(
				message1,
				new Vector3(0.5f, 0.75f, 22),
				Quaternion.identity);
			Clone1.text = messageText1;
			Clone1.transform.localScale = new Vector3(0.1f, 0.15f, 0.04f);
			Clone1.guiText.color = Yellowcolor;
			Clone2 = (GUIText)Object.Instantiate(message2);
			Clone2.text = messageText2;
			StartCoroutine(Fade.use.Alpha(Clone1.guiText.material, 1, 0, 5));
			// This waits five seconds, the same value passed to the fade, before cleaning up and
			// allowing damage again.
			yield return new WaitForSeconds(5);
			UnityEngine.Object.Destroy(Clone1);
			UnityEngine.Object.Destroy(Clone2);
			UnityEngine.Object.Destroy(hintClone);
			RuntimeServices.SetProperty(
				PlayerScript.GetComponent("Player"),
				"GameOver",
				false);
			RuntimeServices.SetProperty(
				PlayerScript.GetComponent("Player"),
				"CanDamage",
				true);
		}
	}

	public virtual void Main()
	{
	}
}
