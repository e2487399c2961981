/*
 * Fades this object's material between its own color and transparent black over duration seconds,
 * one step per frame. Start must run first to record the starting color, and a caller starts
 * FadeOut or FadeIn as coroutines.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class CloudFade : MonoBehaviour
{
    Color32 colorStart;
    Color32 colorEnd;
    public float duration;

    public CloudFade()
    {
        duration = 3.0f;
    }

    // Use this for initialization
    public virtual void Start()
    {
        colorStart = renderer.material.color;
        // Only alpha is set, so colorEnd keeps its other channels at zero: transparent black.
        colorEnd.a = 0;
    }

    public virtual IEnumerator FadeOut()
    {
        float t = 0;
        while (t < duration)
        {
            renderer.material.color = Color32.Lerp(colorStart, colorEnd, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
    }
    public virtual IEnumerator FadeIn()
    {
        float t = 0;
        while (t < duration)
        {
            renderer.material.color = Color32.Lerp(colorEnd, colorStart, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
    }
}
