/*
 * Takes damageAmount off the player's health each time the player's collider enters this trigger.
 */
using UnityEngine;
using System.Collections;

public class DynamiteDamage : BaseTrap {

    public int damageAmount;
    private bool dealtDamage;

    void OnTriggerEnter(Collider other)
    {
        // Uses the static player that BaseTrap.Start caches, so Start must run before any
        // collision.
        if (other == player.collider && !this.dealtDamage)
        {
            dealtDamage = true;

            player.DamageAmount(damageAmount, false);

            this.dealtDamage = false;
        }
    }

    IEnumerator cannotDamage(float seconds) {
        player.GameOver = true;
        yield return new WaitForSeconds(seconds);
        player.GameOver = false;
    }
}
