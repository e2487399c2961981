/*
 * Drives a flame hazard in one of two modes. With TimeOff above zero, it repeats a timed cycle:
 * smoke warning, flame with collider, light and sound, then a pause. With TimeOff at zero, the
 * flame follows activateScript.activate, which activateYes and activateNo set. A negative TimeOff
 * leaves Update doing nothing. While the player stays in the trigger and reports CanDamage true,
 * damage is dealt once per playerDamageRate seconds.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class FlameTrap : MonoBehaviour
{
    public float TimeOn;
    public float TimeOff;
    public int damage;
    public float playerDamageRate;

    private bool activate;
    private int particleEmissionOriginal;
    private bool flameOff;
    GameObject player;
    private bool fireIsOn;
    Transform smoke;
    private float audioVolumeOriginal;
    private object playerScript;
    private activateObject activateScript;

    public FlameTrap()
    {
        TimeOn = 1;
        TimeOff = 1;
        playerDamageRate = 0.5f;
        // flameOff starts true, so the first Update in timed mode begins a cycle.
        flameOff = true;
    }

    // Use this for initialization
    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
        activateScript = transform.GetComponent(typeof(activateObject)) as activateObject;
        // The emission rate is stored truncated to a whole number.
        particleEmissionOriginal = (int)transform.particleSystem.emissionRate;
        smoke = transform.FindChild("Flame Start Particle");
        audioVolumeOriginal = audio.volume;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // TurnFireOn keeps flameOff false for its whole run, so only one cycle is active at a
        // time.
        if (TimeOff > 0 && flameOff == true)
            StartCoroutine(TurnFireOn());
        else if (TimeOff == 0)
        {
            // The smoke rate doubles as an on/off flag here. Checking it makes each switch apply
            // once rather than every frame.
            if (activateScript.activate == false && smoke.particleSystem.emissionRate > 0)
            {
                smoke.particleSystem.emissionRate = 0;
                transform.collider.enabled = false;
                particleSystem.emissionRate = 0;
            }
            if (activateScript.activate == true && smoke.particleSystem.emissionRate == 0)
            {
                smoke.particleSystem.emissionRate = 8;
                transform.collider.enabled = true;
                particleSystem.emissionRate = particleEmissionOriginal;
            }
        }
    }

    /// <summary>
    /// With the defaults TimeOn 1 and TimeOff 1, one cycle lasts 1.5 + 1 + 0.15 + 1 = 3.65 seconds,
    /// with the flame and collider on for 1 of them.
    /// </summary>
    public virtual IEnumerator TurnFireOn()
    {
        flameOff = false;
        smoke.particleSystem.emissionRate = 8;
        yield return new WaitForSeconds(1.5f);
        audio.volume = audioVolumeOriginal;
        transform.collider.enabled = true;
        particleSystem.emissionRate = particleEmissionOriginal;
        transform.light.enabled = true;
        yield return new WaitForSeconds(TimeOn);
        smoke.particleSystem.emissionRate = 0;
        transform.collider.enabled = false;
        particleSystem.emissionRate = 0;
        // The light and sound stay on 0.15 seconds after the flame and collider stop.
        yield return new WaitForSeconds(0.15f);
        transform.light.enabled = false;
        audio.volume = 0;
        yield return new WaitForSeconds(TimeOff);
        flameOff = true;
    }

    public virtual void OnTriggerStay(Collider hit)
    {
        // fireIsOn stays true until damagePlayer's wait ends, so staying in the flame starts at
        // most one damage tick per playerDamageRate.
        if (hit.gameObject.name == "Player" && !fireIsOn && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(playerScript, "CanDamage"), true))
            StartCoroutine(damagePlayer());
    }

    public virtual IEnumerator damagePlayer()
    {
        fireIsOn = true;
        UnityScript.Lang.UnityRuntimeServices.Invoke(playerScript, "DamageAmount", new object[] {damage, false}, typeof(MonoBehaviour));
        yield return new WaitForSeconds(playerDamageRate);
        fireIsOn = false;
    }

    public virtual void activateYes()
    {
        activateScript.activate = true;
        // Each activation gets a random pitch between 0.8 and 1.1 and restores the recorded
        // volume.
        audio.pitch = Random.Range(0.8f, 1.1f);
        audio.volume = audioVolumeOriginal;
    }

    public virtual void activateNo()
    {
        activateScript.activate = false;
        audio.volume = 0;
    }
}
