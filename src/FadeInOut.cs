using UnityEngine;

/// <summary>
/// Camera fade: a full-screen texture drawn over everything. fadeIn() moves its alpha toward 0 and
/// fadeOut() toward 1, at fadeSpeed per second; the "fadeIn"/"fadeOut" messages do the same.
/// </summary>
public class FadeInOut : MonoBehaviour {
	public Texture2D fadeTexture;
	public float fadeSpeed = 0.5f;
	public float alpha = 1.0f;
	private int fadeDir = -1;

	void Start () {
		// No texture set: a blank one stands in.
		if (fadeTexture == null)
			fadeTexture = new Texture2D(1, 1);
	}

	void Update () {
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
	}

	void OnGUI () {
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.depth = -1000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}

	public void fadeIn () {
		fadeDir = -1;
	}

	public void fadeOut () {
		fadeDir = 1;
	}
}
