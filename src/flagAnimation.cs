/*
 * Redraws a line from this object to targetObject every frame, with its middle points randomly
 * jittered, so the line wavers.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class flagAnimation : MonoBehaviour
{
    public GameObject targetObject;
    private LineRenderer lineRenderer;

    public virtual void Start()
    {
        lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
    }

    public virtual void Update()
    {
        lineRenderer.SetPosition(0, transform.position);
        int index = 1;
        while (index < 4)
        {
            // Points 1 to 3 sit at quarter steps along the line, each moved by a random offset.
            Vector3 point = Vector3.Lerp(transform.position, targetObject.transform.position, index / 4f);
            point.x = point.x + Random.Range(-0.2f, 0.2f);
            point.y = point.y + Random.Range(-1f, 1f);
            lineRenderer.SetPosition(index, point);
            ++index;
        }
        // The loop leaves index at 4, so the renderer needs at least five positions: 0 here, 1 to
        // 3 in between, and 4 at the target.
        lineRenderer.SetPosition(index, targetObject.transform.position);
    }
}
