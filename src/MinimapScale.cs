/*
 * On each GUI pass, sets GUI.matrix to scale a 640×400 layout to the screen, giving a factor of 2
 * at 1280×800.
 */
using UnityEngine;

public class MinimapScale : MonoBehaviour {
	private float originalWidth;
	private float originalHeight;
	private Vector3 scale;

	public MinimapScale() {
		originalWidth = 640f;
		originalHeight = 400f;
	}

	public virtual void OnGUI() {
		this.scale.x = Screen.width / originalWidth;
		this.scale.y = Screen.height / originalHeight;
		this.scale.z = 1;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
	}
}
