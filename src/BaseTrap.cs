/*
 * Caches the scene's Player in one static field that every trap subclass shares.
 */
using UnityEngine;

public class BaseTrap : MonoBehaviour {

    protected static Player player;

	// Use this for initialization
	public virtual void Start () {
        player = FindObjectOfType(typeof(Player)) as Player;
	}

    public virtual void Reset() {

    }
}
