using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScaleObject : MonoBehaviour
{
    public int speed = 1;
    public double speed001; // will eveentually be a mulitple of speed (for earlier tests)
    public double maxScale = 1.3f; // how big the cube will grow
    public double minScale = 0.1f; // how small the cube will shrink
    public bool loopHandle = true; // if the end of the growth? why would it ever stop growing?    
    public bool growSwitch = false; // keep track of if the cube is growing or shrinking

    /// <summary>
    /// The loop yields once per frame, so the pulse speed depends on frame rate.
    /// </summary>
    public void Start()
    {
        StartCoroutine(BiggerSmaller());
        Debug.Log("Start Fucntion");
    }

    public void Update() // called per frame
    {
    }


    public void Grow() // grow function that takes in account maxScale IF THIS CODE IS IN UPDATE()...WILL CAUSE THE CUBE TO GROW AT EVERY FRAME BECAUSE OF ITS CALLED WAY TOO OFTEN
    {
        // Each frame adds 0.01 + speed001 on every axis; with speed001 at 0, growing from 0.1 to
        // 1.3 takes about 120 frames.
        transform.localScale = transform.localScale + new Vector3((float)(0.01f + speed001), (float)(0.01f + speed001), (float)(0.01f + speed001)); // the equation used to make the growth

        // Only the y axis is tested, and the scale can overshoot either limit by one step.
        if (transform.localScale.y > maxScale) // if the cube's scale is above the max scale
            growSwitch = true; // then begin shrinking

        Debug.Log("Start of Growth");
    }

    public void Shrink() // code that causes the cube to shrink
    {
        transform.localScale = transform.localScale - new Vector3((float)(0.01f + speed001), (float)(0.01f + speed001), (float)(0.01f + speed001)); // the subtraction causing the cube to go small
        if (transform.localScale.y < minScale) // cube to continue shrinking until it reaches the min scale
            growSwitch = false; // then stop shrinking
    }

    public IEnumerator BiggerSmaller() // big little loop
    {
        // Setting loopHandle false ends the coroutine for good; nothing restarts it.
        while (loopHandle) // during the life of the cube...
        {
            if (!growSwitch) // if growSwitch is NOT true...
                Grow(); // continue to grow the cube
            else // else (if its true)
                Shrink(); // shrink the cube

            yield return null; // while the game is going
        }
    }
}
