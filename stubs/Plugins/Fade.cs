// Stand-in for the Fade add-on (a third-party helper script), written from the game's one call:
// Fade.use.Alpha(material, from, to, seconds), a coroutine that moves the material colour's alpha.
using System.Collections;
using UnityEngine;

public class Fade : MonoBehaviour {
	static Fade instance;

	/// <summary>The scene's Fade helper, added on first use when the scene has none.</summary>
	public static Fade use {
		get {
			if (instance == null) instance = new GameObject("Fade").AddComponent<Fade>();
			return instance;
		}
	}

	void Awake() { instance = this; }

	public IEnumerator Alpha(Material material, float start, float end, float seconds) {
		for (float t = 0; t < 1; ) {
			t = seconds > 0 ? Mathf.Clamp01(t + Time.deltaTime / seconds) : 1;
			Color c = material.color;
			c.a = Mathf.Lerp(start, end, t);
			material.color = c;
			if (t < 1) yield return null;
		}
	}
}
