/*
 * Sets the balloon's horizontal velocity to windSpeed while the balloon is inside this trigger,
 * and fades the zone's sound in and out. The trigger callbacks only set flags; Update applies the
 * velocity and the volume change each frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class WindVelocityZone : MonoBehaviour
{
    public float windSpeed;
    private GameObject balloon;
    private BalloonMove balloonScript;
    private float volumeOriginal;
    private bool audioUp;
    private bool balloonIsInWind;


    public virtual void Start()
    {
        balloon = GameObject.FindWithTag("Balloon");
        balloonScript = (BalloonMove)balloon.GetComponent("BalloonMove");
        // The particle count and emission rate scale with the zone's width. A localScale.x of 20
        // gives at most 15 particles and 15 per second.
        transform.particleSystem.maxParticles = (int)(transform.localScale.x * 0.75f);
        transform.particleSystem.emissionRate = transform.localScale.x * 0.75f;
        volumeOriginal = audio.volume;
    }

    public virtual void Update()
    {
        if (balloonIsInWind == true)
        {
            balloonScript.velocity.x = windSpeed;
            if (audioUp == true && !(audio.volume >= 0.7f))
                audio.volume = audio.volume + 0.1f * Time.deltaTime * 2f;
        }
        else if (!audioUp && !(audio.volume <= 0.0))
            audio.volume = audio.volume - 0.1f * Time.deltaTime * 2f;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (!(other.tag == "Balloon"))
            return;
        balloonIsInWind = true;
        audioUp = true;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (!(other.tag == "Balloon"))
            return;
        balloonIsInWind = false;
        audioUp = false;
    }
}
