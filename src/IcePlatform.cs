/*
 * Ice platform that melts while the player stands on it and reforms after the player leaves.
 * Entering plays a shrink animation on the sibling "Platform" in ping-pong mode. Leaving plays the
 * same clip backwards. Every frame, Update turns off the parent's collider and hides the melting
 * mesh once the clip passes 90 percent.
 */
using UnityEngine;

[System.Serializable]
public class IcePlatform : MonoBehaviour
{
    public ParticleSystem crumbleTell;
    public float meltSpeed;
    private Transform meltPlatform;
    private Transform mainPlatform;
    private float burnmeltSpeed;
    private bool shrink;
    private bool shrinkComplete;
    private GameObject player;

    // Used to access player's variables
    private object playerScript;

    public IcePlatform()
    {
        // Default playback speed for the shrink clip. With 2 the clip plays twice as fast.
        meltSpeed = 1;
    }

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
        // Both transforms come from the parent, so this script must sit on a child of the platform
        // root that has a sibling named "Platform".
        meltPlatform = transform.parent.transform.Find("Platform");
        mainPlatform = transform.parent;
        // burnmeltSpeed is twice meltSpeed, for example 2 when meltSpeed is 1.
        burnmeltSpeed = (meltSpeed * 2);
    }

    public virtual void Update()
    {
        // At normalized time 0.9 or more, the collider is disabled so the player falls through,
        // and the shader opacity is set to -1. Below that, the collider is restored and opacity is
        // 0.15.
        if( !(meltPlatform.animation["Ice Platform Shrink Animation"].normalizedTime < 0.9f) ) {
            mainPlatform.collider.enabled = false;
            meltPlatform.renderer.material.SetFloat("_Opacity", -1);
        }
        else {
            mainPlatform.collider.enabled = true;
            meltPlatform.renderer.material.SetFloat("_Opacity", 0.15f);
        }
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        // The shrink flag stops a second player trigger entry from restarting the clip while it is
        // already playing.
        if( hit.gameObject.name == "Player" && !shrink ) {
            shrink = true;
            meltPlatform.animation.wrapMode = WrapMode.PingPong;
            meltPlatform.animation["Ice Platform Shrink Animation"].speed = meltSpeed;
            meltPlatform.animation.Play("Ice Platform Shrink Animation");
            // A random pitch between 0.8 and 1 varies the melt sound on each entry.
            audio.pitch = Random.Range(0.8f, 1f);
            audio.Play();
        }
    }

    public virtual void OnTriggerExit(Collider hit)
    {
        if( hit.gameObject.name == "Player" ) {
            shrink = false;
            meltPlatform.animation.wrapMode = WrapMode.Default;
            meltPlatform.animation["Ice Platform Shrink Animation"].speed = 0;
            // A negative speed plays the clip backwards from its current point, so the platform
            // grows back.
            meltPlatform.animation["Ice Platform Shrink Animation"].speed = -meltSpeed;
            meltPlatform.animation.Play("Ice Platform Shrink Animation");
            audio.Stop();
        }
    }
}
