using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Fades a wind clone's sound in, fades it out once it reaches a wind target, and destroys the
/// clone when its particles are gone.
/// </summary>
[Serializable]
public class WindDestroy : MonoBehaviour
{
    private ParticleSystem ps;
    private bool volumeUp;

    public WindDestroy()
    {
        volumeUp = true;
    }

    public virtual void Start()
    {
        ps = (ParticleSystem)((Component)this).GetComponent(typeof(ParticleSystem));
        audio.volume = 0f;
        // The int overload of Random.Range excludes the upper bound, so this pitch is always 1.
        audio.pitch = (float)Random.Range(1, 2);
    }

    public virtual void Update()
    {
        if ((bool)(Object)ps && !ps.IsAlive())
            Destroy((Object)((Component)this).gameObject);
        // Volume goes up by 0.05 each frame until it reaches 0.5. After a hit it goes down by 0.05
        // each frame and is clamped at zero by the engine.
        if (!((double)((Component)this).audio.volume >= 0.5) && volumeUp)
            ((Component)this).audio.volume = ((Component)this).audio.volume + (float)0.0500000007450581;
        else if (!volumeUp)
            ((Component)this).audio.volume = ((Component)this).audio.volume - (float)0.0500000007450581;
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (((Component)hit).gameObject.name != "Wind Trap (Balloon)" && ((Component)hit).gameObject.name != "Wind Horizontal" && ((Component)hit).gameObject.name != "Wind Vertical")
            return;
        // Emission stops here, so IsAlive later turns false and Update destroys the clone.
        volumeUp = false;
        ps.loop = false;
        ps.enableEmission = false;
        ((Component)this).gameObject.collider.enabled = false;
    }
}
