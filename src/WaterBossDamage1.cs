/*
 * Makes a weak point on the Water Boss that can only be seen and damaged while the boss is
 * resting. Every frame, Update shows or hides the renderer to match the boss's resting state and
 * pulses the object's scale. A bullet that hits while the boss is resting plays a sound and takes
 * one health point from the boss. It also plays the boss's take-damage animation, fires the heart
 * particles and shakes the main camera. After 0.4 seconds it cross-fades to the power-down
 * animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class WaterBossDamage1 : MonoBehaviour
{
    private GameObject boss;
    private bool bossIsHit;
    private Vector3 scale;
    private Camera MainCamera;
    public AudioClip hitSound;
    public WaterBossDamage1()
    {
    }

    public virtual void Start()
    {
        boss = GameObject.Find("Water Boss");
        // CameraShake is read from this tagged camera when a hit lands.
        MainCamera = GameObject.FindWithTag("MainCamera").camera;
    }

    public virtual void Update()
    {
        if (((AI_Water_Boss1)boss.gameObject.GetComponent("AI_Water_Boss1")).bossResting == true)
            transform.gameObject.renderer.enabled = true;
        else
            transform.gameObject.renderer.enabled = false;
        {
            // All three axes get the same value, |0.6·sin(2t)|, which swings between 0 and 0.6
            // every π/2 seconds (about 1.57 s). For example, it reaches 0.6 at t ≈ 0.785. This
            // runs whether or not the renderer is visible.
            for (int i = 0; i < 3; i++)
                scale[i] = Mathf.Abs(0.6f * Mathf.Sin(Time.time * 2));
        }
        transform.localScale = scale;
    }

    public virtual IEnumerator OnCollisionEnter(Collision hit)
    {
        // Hits while the boss is not resting are ignored, matching the times the object is hidden.
        if (hit.gameObject.name == "Bullet(Clone)" && ((AI_Water_Boss1)boss.gameObject.GetComponent("AI_Water_Boss1")).bossResting == true)
        {
            audio.PlayOneShot(hitSound);
            ((AI_Water_Boss1)boss.gameObject.GetComponent("AI_Water_Boss1")).bossHealth -= 1;
            // The take-damage clip is slowed to 0.8 speed before it is played and blended in over
            // one second.
            boss.gameObject.GetComponent("AI_Water_Boss1").animation["Water Boss Take Damage"].speed = 0.8f;
            boss.gameObject.GetComponent("AI_Water_Boss1").animation.Play("Water Boss Take Damage");
            boss.gameObject.GetComponent("AI_Water_Boss1").animation.CrossFade("Water Boss Take Damage", 1);
            ((AI_Water_Boss1)boss.gameObject.GetComponent("AI_Water_Boss1")).heart.particleSystem.Play();
            ((CameraShake)MainCamera.GetComponent("CameraShake")).Shake();
            // After this pause the boss blends into its power-down animation.
            yield return new WaitForSeconds(0.4f);
            boss.gameObject.GetComponent("AI_Water_Boss1").animation.CrossFade("Water Boss Power Down", 1);
            boss.gameObject.GetComponent("AI_Water_Boss1").animation.Play("Water Boss Power Down");
        }
    }
}
