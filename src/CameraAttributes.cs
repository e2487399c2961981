/*
 * Each frame this eases the camera's x and y toward the "Player" object plus an offset using
 * SmoothDamp, and leaves z unchanged.
 */
using UnityEngine;

public class CameraAttributes : MonoBehaviour {
	
	public Transform target;
	public float smoothTime = 0.3F;
	public Vector2 offset = new Vector2(0f, 2f);
	/// <summary>
	/// SmoothDamp reads and updates this by ref, so it must persist between frames.
	/// </summary>
	Vector2 velocity;
	Vector3 temp;
	
	// Use this for initialization
	void Start () {
		target = GameObject.Find("Player").transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(target != null)
		{
			temp = transform.position;
			temp.x = Mathf.SmoothDamp(transform.position.x, target.position.x+offset.x, ref velocity.x, smoothTime);
			temp.y = Mathf.SmoothDamp(transform.position.y, target.position.y+offset.y, ref velocity.y, smoothTime);
			transform.position = temp;
		}
	}
}
