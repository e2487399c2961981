/*
 * Tints this object's material, at start, with one color picked at random from boxColor.
 */
using UnityEngine;


[System.Serializable]
public class BoxColor : MonoBehaviour
{

    public Color[] boxColor;
    // Use this for initialization
    public virtual void Start()
    {
        transform.renderer.material.color = boxColor[Random.Range(0, boxColor.Length)];
    }
}
