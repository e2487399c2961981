/*
 * Controls one wind puff's lifetime and sound. Its volume rises from zero at the start. When it
 * enters one of the named wind objects, it stops emitting and fades out, and it is destroyed once
 * all its particles have died.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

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
        ps = (ParticleSystem)GetComponent(typeof(ParticleSystem));
        audio.volume = 0f;
        // The integer overload of Random.Range excludes its maximum, so this always gives a pitch
        // of 1.
        audio.pitch = (float)Random.Range(1, 2);
    }

    public virtual void Update()
    {
        if ((bool)(Object)ps && !ps.IsAlive())
            Destroy(gameObject);
        // While volumeUp holds, the volume climbs by 0.05 per frame until it reaches 0.5; once
        // OnTriggerEnter clears volumeUp, it drops by 0.05 per frame.
        if (!(audio.volume >= 0.5) && volumeUp)
            audio.volume = audio.volume + 0.05f;
        else if (!volumeUp)
            audio.volume = audio.volume - 0.05f;
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name != "Wind Trap (Balloon)" && hit.gameObject.name != "Wind Horizontal" && hit.gameObject.name != "Wind Vertical")
            return;
        volumeUp = false;
        ps.loop = false;
        ps.enableEmission = false;
        gameObject.collider.enabled = false;
    }
}
