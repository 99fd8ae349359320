/*
 * Serializable data for one player attack: damage, knockback, animator trigger name and key, plus
 * its Cooldown. setCooldown arms the cooldown after the attack animation ends.
 */
using System;
using UnityEngine;

namespace freeBattleTEST
{
    [Serializable]
    public class PlayerAttack
    {

        public PlayerAttack(float attackDamage, string name, float cooldownTimer, float knockback, KeyCode key)
        {
            this.triggerKey = key;
            this.knockback = knockback;
            this.attackDamage = attackDamage;
            this.name = name;
            this.cooldown = new Cooldown(cooldownTimer);
        }
        
        /// <summary>
        /// Placeholder named "None" used when no attack is active. Its cooldown field is never
        /// assigned, so setCooldown is only meaningful on a real attack.
        /// </summary>
        public PlayerAttack()
        {
            name = "None";
        }

        public float attackDamage;
        public float knockback;
        public string name;
        public KeyCode triggerKey;

        public void setCooldown()
        {
            cooldown.duration = cooldown.cooldownTimer;
            cooldown.cooldownActive = true;
        }

        public Cooldown cooldown;
    } 
}
