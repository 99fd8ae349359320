/*
 * Holds a player's health, facing, attack list and current attack, and counts down attack
 * cooldowns each physics step except during tactics mode. The movement and attack state behaviours
 * read and write lookDir and activeAtk, Slash calls changeHealth when an enemy's slash hits, and
 * the health bars read the health values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace freeBattleTEST
{
    public class playerController : MonoBehaviour
    {
        public float speed;
        
        public Vector2 lookDir;

        /// <summary>
        /// Starts as the "None" attack. fsmPlayerMove sets it to the attack being performed and
        /// fsmPlayerAttack resets it afterwards.
        /// </summary>
        public PlayerAttack activeAtk { get; set; }

        public float maxHealth;
        public float currentHealth;

        private Animator animator;
        private Rigidbody2D body;

        public List<PlayerAttack> attackList;


        // Start is called before the first frame update
        void Start()
        {
            activeAtk = new PlayerAttack();
            
            lookDir = new Vector2(0, -1);
            
            currentHealth = maxHealth;
            
            animator = GetComponent<Animator>();
            body = GetComponent<Rigidbody2D>();
        }

        private void FixedUpdate()
        {
            checkCooldown();
        }

        /// <summary>
        /// Knockback comes before direction here, the reverse of the enemy version. Negative damage
        /// hurts, pushes with an impulse along attackDirection and fires Hurt, and health is not
        /// clamped, so 10 health hit for 25 becomes -15.
        /// </summary>
        public float changeHealth(float damage, GameObject attacker, float knockback, Vector2 attackDirection)
        {
            currentHealth += damage;

            if (damage < 0)
            {
                body.AddForce(attackDirection * knockback, ForceMode2D.Impulse);
                animator.SetTrigger("Hurt");
            }
            
            return currentHealth;

        }
        
        private void checkCooldown()
        {
            if (GameObject.Find("Battle Controller").GetComponent<FreeBattleController>().tacticsMode)
            {
                return;
            }
            foreach (var attack in attackList)
            {
                if (attack.cooldown.cooldownActive)
                {
                    
                    // deltaTime inside FixedUpdate is the fixed step. For example, at 0.02 per
                    // step a 1 s cooldown clears after 50 steps.
                    attack.cooldown.duration -= Time.deltaTime;
                    if (attack.cooldown.duration <= 0)
                    {
                        attack.cooldown.cooldownActive = false;
                    }
                }
            }
        } 
    } 
}
