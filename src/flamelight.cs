/*
 * Flickers a light's range with Perlin noise between minIntensity and maxIntensity. For the main
 * flame it also reads the player's bIsBurning and Hidden properties by name, and it reacts to
 * isDamaged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class flamelight : MonoBehaviour
{
    public float minIntensity;
    public float maxIntensity;
    public float burnIntensity;
    public float rate;
    public bool mainFlame;
    private GameObject player;
    private object playerScript;
    private float noiseSeed;
    private float noise;
    private bool isBurning;
    public bool isDamaged;


    public flamelight()
    {
        minIntensity = 0.25f;
        maxIntensity = 0.5f;
        burnIntensity = 8f;
        rate = 1f;
        mainFlame = true;
    }

    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerScript = player.GetComponent("Player");
        // A random seed gives each flame its own row of noise, so separate flames do not flicker
        // in step.
        noiseSeed = Random.Range(0f, (float)ushort.MaxValue);
    }

	public virtual void Update()
	{
		noise = Mathf.PerlinNoise(noiseSeed, Time.time * rate);
		if (!isBurning)
			light.range = Mathf.Lerp(minIntensity, maxIntensity, noise);
		if (!mainFlame)
			return;
		// For each frame that these flags stay set, Update starts another Burn or Damage
		// coroutine.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "bIsBurning"), true))
			StartCoroutine_Auto(Burn());
		// Because this runs after the flicker line, it overrides the range for that frame, with
		// both bounds lowered by 4.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerScript, "Hidden"), true))
			light.range = Mathf.Lerp(minIntensity - 4f, maxIntensity - 4f, noise);
		if (isDamaged)
			StartCoroutine_Auto(Damage());
	}

	public virtual IEnumerator Burn()
	{
		isBurning = true;
		// isBurning stops Update's flicker from overwriting this flare. With a range of 0.4, noise
		// of 0.5 and the default values, this gives 4.45. The next step then moves a quarter of
		// the way back toward 0.5, to about 3.46.
		light.range = Mathf.Lerp(light.range, maxIntensity + burnIntensity, noise);
		yield return new WaitForSeconds(0.25f);
		light.range = Mathf.Lerp(light.range, maxIntensity, 0.25f);
		yield return new WaitForSeconds(0.25f);
		isBurning = false;
	}

	public virtual IEnumerator Damage()
	{
		light.range = 0f;
		yield return new WaitForSeconds(0.25f);
		light.range = Mathf.Lerp(light.range, minIntensity, noise);
		isDamaged = false;
	}
}
