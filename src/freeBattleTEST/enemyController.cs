/*
 * Holds an enemy's health, facing and attack list, and counts down attack cooldowns each physics
 * step. The animator state behaviours read and write its target, lookDir and atkActive, and Slash
 * calls changeHealth when a player's slash hits it. Cooldowns are frozen while tactics mode is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace freeBattleTEST
{
    public class enemyController : MonoBehaviour
    {
        public float searchRadius;
        public float searchAngle;
        public float speed;

        public float maxHealth;
        public float currentHealth;
        
        /// <summary>
        /// Set by the chase state when it triggers an attack. Slash reads it for damage and
        /// knockback, and the slash state reads it to start the cooldown.
        /// </summary>
        public EnemyAttack atkActive { get; set; }
        /// <summary>
        /// Set by the wander state when it detects a player, then read by the chase state on entry.
        /// </summary>
        public GameObject target { get; set; }

        private Animator animator;

        private Rigidbody2D body;

        /// <summary>
        /// A unit vector along one axis, set to face down in Start.
        /// </summary>
        [SerializeField] public Vector2 lookDir;

        public List<EnemyAttack> attackList;
        // Start is called before the first frame update
        void Start()
        {
            animator = GetComponent<Animator>();
            body = GetComponent<Rigidbody2D>();

            lookDir = new Vector2(0, -1);
            
            currentHealth = maxHealth;
            
            // Sorted ascending by reach so the chase state tries the shortest-range attack first.
            sortAttackByRange();
        }

        private void FixedUpdate()
        {
            checkCooldowns();
        }

        /// <summary>
        /// Adds damage as given, so negative values hurt and positive values heal, and health is
        /// not clamped. Only negative values push with an impulse along direction and fire Hurt.
        /// Direction comes before knockback here, the reverse of playerController.changeHealth.
        /// </summary>
        public float changeHealth(float damage, GameObject attacker, Vector2 direction, float knockback)
        {
            currentHealth += damage;
            if (damage < 0)
            {
                body.AddForce(direction * knockback, ForceMode2D.Impulse);
                animator.SetTrigger("Hurt");
            }
            
            return currentHealth;

        }

        private void sortAttackByRange()
        {
            comparer comparer = new comparer();
            attackList.Sort(comparer);
        }

        private void checkCooldowns()
        {
            if (GameObject.Find("Battle Controller").GetComponent<FreeBattleController>().tacticsMode)
            {
                return;
            }
            foreach (var attack in attackList)
            {
                if (attack.cooldown.cooldownActive)
                {
                    
                    // Time.deltaTime read inside FixedUpdate gives the fixed step length.
                    attack.cooldown.duration -= Time.deltaTime;
                    if (attack.cooldown.duration <= 0)
                    {
                        attack.cooldown.cooldownActive = false;
                    }
                }
            }
        }
    } 

    /// <summary>
    /// Orders attacks by attackRadius. An attack with radius 0 compares equal to every other
    /// attack, so its place after sorting is not fixed by its radius.
    /// </summary>
    internal class comparer : IComparer<EnemyAttack>
    {
        public int Compare(EnemyAttack x, EnemyAttack y)
        {
            if (x.attackRadius == 0 || y.attackRadius == 0)
            {
                return 0;
            }

            return x.attackRadius.CompareTo(y.attackRadius);
        }
    }
}
