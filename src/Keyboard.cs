/*
 * Tracks a selected index over selStrings that wraps at both ends. The index moves on Up and Down
 * arrow releases or on clicks in a one-column GUI grid, and Return logs the 1-based number of
 * selections 0 to 3.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Keyboard : MonoBehaviour {
	public GUISkin customSkin;
	public int selGridInt;
	public string[] selStrings;
	private int maxButton;

	public Keyboard() {
		selStrings = new string[] { "Grid 1", "Grid 2", "Grid 3", "Grid 4" };
	}

	public virtual void Start() {
		// The wrap bounds are fixed from the array length at Start, so with four labels, Up at
		// index 0 jumps to 3.
		maxButton = selStrings.Length;
	}

	public virtual void Update() {
		if (Input.GetKeyUp(KeyCode.UpArrow)) {
			if (selGridInt > 0)
				selGridInt--;
			else
				selGridInt = maxButton - 1;
		}
		if (Input.GetKeyUp(KeyCode.DownArrow)) {
			if (selGridInt < maxButton - 1)
				selGridInt++;
			else
				selGridInt = 0;
		}
		if (Input.GetKeyUp(KeyCode.Return)) {
			switch (selGridInt) {
			case 0:
				Debug.Log("Button " + (selGridInt + 1) + " pressed.");
				break;
			case 1:
				Debug.Log("Button " + (selGridInt + 1) + " pressed.");
				break;
			case 2:
				Debug.Log("Button " + (selGridInt + 1) + " pressed.");
				break;
			case 3:
				Debug.Log("Button " + (selGridInt + 1) + " pressed.");
				break;
			}
		}
	}

	public virtual void OnGUI() {
		GUI.skin = customSkin;
		selGridInt = GUI.SelectionGrid(new Rect(Screen.width / 2, Screen.height / 2, 150, 150), selGridInt, selStrings, 1);
	}
}
