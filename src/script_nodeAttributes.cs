using UnityEngine;

/// <summary>
/// Plain per-node flags with no behaviour of their own.
/// </summary>
public class script_nodeAttributes : MonoBehaviour {

	public bool isUnlocked;
	public bool isActive;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
