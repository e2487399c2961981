/*
 * Holds a node's active and unlocked flags and its ID, which the path controller sets and reads.
 * StoreNodeInformation writes the flags to PlayerPrefs under keys built from the ID, and
 * LoadNodeInformation reads back the same keys. The ID must therefore be set before either call.
 * ResetNode clears both flags but keeps the ID.
 */
using UnityEngine;

public class script_pathNode : MonoBehaviour {
	
	bool isActive;
	bool isUnlocked;
	int _ID;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool IsActive()
	{
		return isActive;
	}

	public bool IsUnlocked()
	{
		return isUnlocked;
	}

	public int GetID()
	{
		return _ID;
	}

	public void SetActive(bool _active)
	{
		isActive = _active;
	}

	public void SetUnlocked(bool _unlocked)
	{
		isUnlocked = _unlocked;
	}

	public void SetID(int ID)
	{
		_ID = ID;
	}

	public void StoreNodeInformation()
	{
		string keyString = "NODEID:"+_ID;
		PlayerPrefs.SetInt(keyString,_ID);
		PlayerPrefs.SetString(keyString+":ISACTIVE",isActive.ToString());
		PlayerPrefs.SetString(keyString+":ISUNLOCKED",isUnlocked.ToString());
	}

	public void LoadNodeInformation()
	{
		string keyString = "NODEID:"+_ID;
		string storedFlag;

		_ID = PlayerPrefs.GetInt(keyString, _ID);

		storedFlag = PlayerPrefs.GetString(keyString+":ISACTIVE");
		// If the stored value is missing or does not parse, TryParse sets the flag to false.
		bool.TryParse(storedFlag, out isActive);

		storedFlag = PlayerPrefs.GetString(keyString+":ISUNLOCKED");
		bool.TryParse(storedFlag, out isUnlocked);
	}

	public void ResetNode()
	{
		isActive = false;
		isUnlocked = false;
	}

	public void DisplayNodeInformation()
	{
		print("Node Information to display");
	}
}
