/*
 * Pulses each cube's emission and light with a slightly whitened inverse of the main cube's glow
 * color, using a random speed and phase per cube so the cubes pulse out of step.
 */
using UnityEngine;

public class SENBDLGlowingOrbitingCube : MonoBehaviour
{
    private float pulseSpeed;
    private float phase;

    Vector3 Vec3(float x)
    {
        return new Vector3(x, x, x);
    }

    void Start()
    {
        transform.localScale = Vec3(1.5f);
        pulseSpeed = Random.Range(4.0f, 8.0f);
        phase = Random.Range(0.0f, Mathf.PI * 2.0f);
    }

    // Update is called once per frame
    void Update()
    {

        Color col = SENBDLGlobal.mainCube.glowColor;
        //Invert color
        col.r = 1 - col.r;
        col.g = 1 - col.g;
        col.b = 1 - col.b;
        //Convert color to contain more white
        col = Color.Lerp(col, Color.white, 0.1f);

        // The sine maps to 0.02..1; squaring gives a brightness factor from 0.0004 to 1.
        col *= Mathf.Pow(Mathf.Sin(Time.time * pulseSpeed + phase) * 0.49f + 0.51f, 2);

        renderer.material.SetColor("_EmissionColor", col);
        light.color = col;
    }
}
