/*
 * Lets one colour-coded spot on the Water Boss hurt or heal it when a bullet hits it. Start finds
 * the boss object, stores the particle system's original emission rate and start speed, and picks
 * a colour. While the boss is not resting, Update re-picks the colour every frame. A bullet
 * hitting red takes one health point from the boss, and a bullet hitting blue adds one. Only the
 * first hit counts until assignColor clears the hit flag again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class WaterBossDamage : MonoBehaviour
{
    private GameObject boss;
    private bool bossIsHit;
    private int changeColor;
    private ParticleSystem ps;
    private float psEmitSpeedOriginal;
    private float psEmitRateOriginal;
    public WaterBossDamage()
    {
    }

    public virtual void Start()
    {
        // Every boss lookup below depends on an object with exactly this name existing when Start
        // runs.
        boss = GameObject.Find("Water Boss");
        // These originals are what the hit burst and assignColor restore to.
        psEmitRateOriginal = particleSystem.emissionRate;
        psEmitSpeedOriginal = particleSystem.startSpeed;
        assignColor();
    }

    public virtual IEnumerator OnCollisionEnter(Collision hit)
    {
        // The bullet is matched by its instance name, and the spot's current colour decides
        // whether the hit hurts or heals.
        if (hit.gameObject.name == "Bullet(Clone)" && gameObject.renderer.material.color == Color.red && !bossIsHit)
        {
            ((AI_Water_Boss1)boss.gameObject.GetComponent("AI_Water_Boss1")).bossHealth -= 1;
            audio.Play();
            // Particles burst at six times their normal speed, then after 0.2 seconds emission
            // stops and speed returns to normal.
            particleSystem.startSpeed = psEmitSpeedOriginal * 6;
            bossIsHit = true;
            yield return new WaitForSeconds(0.2f);
            particleSystem.emissionRate = 0;
            particleSystem.startSpeed = psEmitSpeedOriginal;
        }
        else if (hit.gameObject.name == "Bullet(Clone)" && gameObject.renderer.material.color == Color.blue && !bossIsHit)
        {
            ((AI_Water_Boss1)boss.gameObject.GetComponent("AI_Water_Boss1")).bossHealth += 1;
            particleSystem.startSpeed = psEmitSpeedOriginal * 6;
            bossIsHit = true;
            yield return new WaitForSeconds(0.2f);
            particleSystem.emissionRate = 0;
            particleSystem.startSpeed = psEmitSpeedOriginal;
        }
    }

    public virtual void Update()
    {
        if (((AI_Water_Boss1)boss.gameObject.GetComponent("AI_Water_Boss1")).bossResting == false)
            assignColor();
    }

    public virtual void assignColor()
    {
        // The integer Range excludes its upper bound, so this gives 0 to 9: six values (0 to 5)
        // pick blue and four pick red, a 60/40 split.
        changeColor = UnityEngine.Random.Range(0, 10);
        if (changeColor <= 5)
        {
            gameObject.renderer.material.color = Color.blue;
            particleSystem.startColor = Color.blue;
        }
        else
        {
            gameObject.renderer.material.color = Color.red;
            particleSystem.startColor = Color.red;
        }
        // Clearing the flag and restoring emission lets the next hit count and the particles show
        // again.
        bossIsHit = false;
        particleSystem.emissionRate = psEmitRateOriginal;
    }
}
