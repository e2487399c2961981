/*
 * Rotates its GameObject every frame by per-axis amounts chosen randomly once in Start.
 */
using UnityEngine;

[System.Serializable]
public class SpinningObject : MonoBehaviour
{
	int spinX;
	int spinY;
	int spinZ;
	public virtual void Start()
	{
		spinX = UnityEngine.Random.Range(0,0);
		// The integer Range excludes its upper bound, so Y takes 0–9 and Z 0–49.
		spinY = UnityEngine.Random.Range(0,10);
		spinZ = UnityEngine.Random.Range(0,50);
	}
	public virtual void Update()
	{
		this.transform.Rotate(spinX, spinY, spinZ * UnityEngine.Time.deltaTime);
	}
	public virtual void Main()
	{
	}
}
