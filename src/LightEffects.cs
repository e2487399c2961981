/*
 * Sets a Light's range from three layered effects. A burn level moves rangeBase between
 * rangeBurnMin and rangeBurnMod×rangeBurnMin over burnAdjustTime. A random flicker reverses
 * direction every rangeModDuration. A damage dip recovers over damageAdjustTime. StartBurning,
 * StopBurning, Damage, NearDeath and HealthGood only set timers or targets; Update recomputes the
 * range from them every frame.
 */
using UnityEngine;

public class LightEffects : MonoBehaviour
{
	float rangeBase = 0f;
	public float rangeBurnMod = 0f;
	public float rangeBurnMin = 0f;
	
	bool bIsBurning = false;
	public float rangeModMax = 0f;
	public float rangeModDuration = 0f;
	float rangeModCurRangeMod = 0f;
	float rangeModCurTime = 0f;
	/// <summary>
	/// Starts at -1, so the first Reset flips it to +1 and the first full cycle grows the flicker.
	/// </summary>
	float rangeModCurDirection = -1f;
	public Vector3 positionMod = new Vector3(1, 0.5f, 1);
	
	public float burnAdjustTime = 0f;
	float burnCurTime = 0f;
	
	public float damageRangeMod = 0f;
	public float damageAdjustTime = 0f;
	float damageCurTime = 0f;
	
	Color originalColor;

	// Use this for initialization
	void Start ()
	{
		Initialize();
		originalColor = RenderSettings.ambientLight;
	}

	public void Initialize()
	{
		rangeBase = rangeBurnMin;
	
		rangeModCurRangeMod = Random.Range(0f, rangeModMax);
		rangeModCurTime = rangeModDuration;
		rangeModCurDirection = -1f;
		damageCurTime = burnCurTime = 0f;
		bIsBurning = false;
		// Calling Update here sets light.range right away instead of waiting a frame.
		Update();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Burn Effects
		if(burnCurTime > 0)
		{
			burnCurTime -= Time.deltaTime;
			if(burnCurTime > 0)
			{
				if(bIsBurning)
					rangeBase = Mathf.Lerp(rangeBurnMin, rangeBurnMod * rangeBurnMin, (burnAdjustTime - burnCurTime)/burnAdjustTime);
				else
					rangeBase = Mathf.Lerp(rangeBurnMin, rangeBurnMod * rangeBurnMin, 1-(burnAdjustTime - burnCurTime)/burnAdjustTime);
			}
			else
			{
				burnCurTime = 0;
				// Once the timer runs out, this snaps to the final level so no easing remainder is
				// left.
				rangeBase = bIsBurning ? rangeBurnMod * rangeBurnMin : rangeBurnMin;
			}
		}
		
		// Range Effects
		rangeModCurTime-=Time.deltaTime;
		if(rangeModCurTime <= 0)
		{
			// Picks a new random amplitude, restarts the timer and flips the direction.
			Reset();
		}
		float flicker;
		if(rangeModCurDirection > 0)
		{
			flicker = Mathf.Lerp(0f, rangeModCurRangeMod, (rangeModDuration - rangeModCurTime)/rangeModDuration);
		}
		else
		{
			flicker = Mathf.Lerp(0f, rangeModCurRangeMod, 1-(rangeModDuration - rangeModCurTime)/rangeModDuration);
		}
		// This equals rangeBase - flicker/2, so flicker only shrinks the light, e.g. base 11 with
		// flicker 4 gives 9.
		light.range = rangeBase - flicker + flicker/2;
        
		// Damage Effects
		if(damageCurTime > 0)
		{
			damageCurTime -= Time.deltaTime;
			if(damageCurTime < 0)
				damageCurTime = 0;
			// The multiplier starts at damageRangeMod and returns to 1. Example: mod 0.5, adjust 1
			// s and 0.5 s left give 0.75.
			light.range *= Mathf.Lerp(damageRangeMod, 1, (damageAdjustTime - damageCurTime)/damageAdjustTime);
		}
	}
	
	//Set Burning mode
	public void StartBurning()
	{
		bIsBurning = true;
		burnCurTime = burnAdjustTime;
	}
	//Set Not-Burning mode
	public void StopBurning()
	{
		bIsBurning = false;
		burnCurTime = burnAdjustTime;
	}
	
	//Effects when near death or health recovered.
	public void NearDeath()
	{
		// rangeBase changes only during a burn transition or in Initialize, so the new minimum
		// shows up then. The shorter flicker period takes effect at the next Reset.
		rangeModDuration = .2f;
		rangeBurnMin = 5f;
	}
	
	public void HealthGood()
	{
		rangeModDuration = .5f;
		rangeBurnMin = 11f;
	}
	
	//Set Taking Damage
	public void Damage()
	{
		damageCurTime = damageAdjustTime;
	}
	
	//Reset as needed.
	void Reset()
	{
		rangeModCurRangeMod = Random.Range(0f, rangeModMax);
		rangeModCurTime = rangeModDuration;
		rangeModCurDirection = -rangeModCurDirection;
	}
}
