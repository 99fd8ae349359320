/*
 * Serializable data for one enemy attack: damage, reach, angle, knockback and an animator trigger
 * name, plus its Cooldown. setCooldown arms the cooldown, and the owning controller's FixedUpdate
 * counts duration down and clears cooldownActive once it reaches zero.
 */
using System;
using UnityEngine;

namespace freeBattleTEST
{
    [Serializable]
    public class EnemyAttack
    {
        public float attackDamage;
        public float attackRadius;
        public float attackAngle;
        public float knockback;
        public string name;

        public EnemyAttack(float attackDamage, float attackRadius, float attackAngle, string name, float cooldownTimer, float knockback)
        {
            this.knockback = knockback;
            this.attackAngle = attackAngle;
            this.attackDamage = attackDamage;
            this.attackRadius = attackRadius;
            this.name = name;
            this.cooldown = new Cooldown(cooldownTimer);
        }

        /// <summary>
        /// Called when the attack's animator state exits. For example, a cooldownTimer of 1.5 makes
        /// the attack unavailable for 1.5 s of time outside tactics mode.
        /// </summary>
        public void setCooldown()
        {
            cooldown.duration = cooldown.cooldownTimer;
            cooldown.cooldownActive = true;
        }

        public Cooldown cooldown;


    }

    [Serializable]
    public class Cooldown
    {
        /// <summary>
        /// Full cooldown length in seconds, while duration holds the time still remaining.
        /// </summary>
        public float cooldownTimer;
        
        /// <summary>
        /// These are properties rather than fields, so Unity does not serialize them and they take
        /// their default values.
        /// </summary>
        public float duration { get; set; }
        public bool cooldownActive { get; set; }

        public Cooldown(float timer)
        {
            duration = 0;
            cooldownTimer = timer;
            cooldownActive = false;
        }

    }
}
