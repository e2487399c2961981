/*
 * Moves the camera on a random tilted orbit around the world origin, always facing it, while its
 * distance slowly swells and shrinks.
 */
using UnityEngine;

public class SENBDLCameraAnimation : MonoBehaviour
{
    private Vector3 randomRotation;
    private Vector3 randomModRotation;

	// Use this for initialization
	void Start()
    {
        randomRotation = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
        randomRotation = Vector3.Normalize(randomRotation);

        randomModRotation = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
        randomModRotation = Vector3.Normalize(randomModRotation);
    }
	
	// Update is called once per frame
	void Update()
    {
        // Cosine is mapped to 0..1, cubed, then scaled: the radius spans 15 to 50 over a 30-second
        // cycle, e.g. 50 at time 0 and 15 at time 15.
        float radius = 15.0f + Mathf.Pow(Mathf.Cos(Time.time * Mathf.PI / 15.0f) * .5f + .5f, 3.0f) * 35.0f;

        Vector3 position = Quaternion.Euler(randomRotation * Time.time * 25.0f) * (Vector3.up * radius);
        transform.position = position;
        transform.LookAt(Vector3.zero);
	}
}
