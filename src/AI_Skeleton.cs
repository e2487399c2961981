using UnityEngine;


[System.Serializable]
public class AI_Skeleton : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from the first Animation on this object or its children.
    /// </summary>
    Animation animationController = null;

    // Use this for initialization
    public virtual void Start()
    {
        animationController = GetComponentInChildren(typeof(Animation)) as Animation;
        animationController.Play("idle");
    
    }
	
	// Update is called once per frame
    public virtual void Update()
    {

    }
}
