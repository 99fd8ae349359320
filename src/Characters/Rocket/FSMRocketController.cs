/*
 * Moves an absorbed enemy along behind the rocket as a fading ghost and tracks the rocket's speed
 * cooldown and its health when enemies hit it. Start caches the components, records the sprite's
 * base colour and resets the attack and absorb flags. The enemy side drives it: on collision it
 * calls absorb or changeHealth and reads lookDirection, atk, atkActive, isAbsorbing and
 * isInvincible. universalChecks advances the cooldown and absorb timers, and setGhostPosition runs
 * on each of those ticks until the ghost expires.
 */
using UnityEngine;
using Characters.Enemy;

namespace Characters.Rocket
{
    /// <summary>
    /// This class is for the Finite State Machine (FSM) Rocket.
    /// Handles all the basic functionalities of the FSM Rocket.
    /// </summary>
    public class FSMRocketController : MonoBehaviour
    {
        // Components of the FSM Rocket.
        private Animator animator;
        private SpriteRenderer sprite;
        private Rigidbody2D rigidbody2d;
        
        // Public fields of the FSM Rocket.
        public float speed;
        /// <summary>
        /// Facing direction. setGhostPosition reads it to place the ghost behind the rocket, and an
        /// enemy that hits the rocket overwrites it with its own reversed movement.
        /// </summary>
        public Vector2 lookDirection;
        public bool canMove;
        /// <summary>
        /// Speed is divided by this factor while in cooldown and multiplied by it when the cooldown
        /// ends, so a value of 1 leaves speed unchanged.
        /// </summary>
        public float cooldownSpeedDecreaseFactor;
        public float maxHealth;
        public float absorbTimeLimit;
        /// <summary>
        /// Distance in world units from the rocket's centre to the absorbed ghost, measured
        /// opposite to lookDirection.
        /// </summary>
        public float ghostspacing;

        // Counter for the flicker effect of the absorbed ghost.
        private int ghostColorChangeCounter;
        
        // Properties regarding the color of the FSM Rocket.
        public Color baseColor { get; set; }
        
        // Default dimensions of the FSM Rocket's collider.
        public Vector2 boxColliderDefault { get; set; }
        
        // Start is called before the first frame update.
        void Start()
        {
            // Setting up some fields.
            currentHealth = maxHealth;
            // The Animator and SpriteRenderer must be on this same GameObject, because they are
            // fetched without a null check and used straight away.
            animator = GetComponent<Animator>();
            sprite = GetComponent<SpriteRenderer>();
            this.baseColor = this.sprite.color;
            
            // Some checks for the FSM Rocket to make sure it initializes off correctly.
            this.isInvincible = false;
            this.isCooldown = false;
            this.atkActive = false;
            this.canMove = true;
            this.animator.SetBool("canMove", this.canMove);

            // Collider of the FSM Rocket.
            this.boxColliderDefault = this.gameObject.GetComponent<BoxCollider2D>().offset;

            // Checks for absorbing enemies.
            this.absorbState = 0;
            this.isAbsorbing = false;
            this.absorbTimer = 0f;
            
            // The rigidbody is cached here but not used elsewhere in this class.
            this.rigidbody2d = GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// Ticks the cooldown and absorb timers by Time.deltaTime, so it has to be called once per
        /// frame or per step for both timers to run down.
        /// </summary>
        public void universalChecks()
        {
            this.checkCooldown();
            this.checkAbsorb();
        }
        
        // Properties regarding the attacking of the FSM Rocket.
        public float atk { get; set; }
        public bool atkActive { get; set; }
        public bool isCooldown { get; set; }
        public float cooldownTimer { get; set; }
        
        /// <summary>
        /// Checks if the FSM Rocket is in cooldown.
        /// This function is utilized when the FSM Rocket charges at an enemy.
        /// </summary>
        private void checkCooldown()
        {
            // While isCooldown is set, each call greys the sprite and reduces cooldownTimer. The
            // call that takes the timer to zero or below restores the speed and the base colour
            // and clears the flag.
            if(isCooldown)
            {
                this.cooldownTimer -= Time.deltaTime;
                this.sprite.color = Color.grey;
                if(cooldownTimer <= 0)
                {
                    this.speed *= cooldownSpeedDecreaseFactor;
                    this.sprite.color = this.baseColor;
                    this.isCooldown = false;
                }
           }
        }
        
        // Properties regarding the health of the FSM Rocket.
        public float currentHealth { get; set; }
        public bool isInvincible { get; set; }
        public Vector3 recoilDirection { get; set; }
        
        /// <summary>
        /// Function that handles change in health upon collision with an enemy.
        /// </summary>
        /// <param name="damage">Damage the enemy is dealing to the FSM Rocket.</param>
        /// <param name="enemy">Enemy that the FSM Rocket collided into.</param>
        public void changeHealth(float damage, GameObject enemy)
        {
            // Hits taken while isInvincible are ignored completely: health, recoil direction and
            // the Hit trigger all stay unchanged.
            if(!this.isInvincible)
            {
                this.enemyThatHitMe = enemy;
                // After the negation on the next line, recoilDirection points from the rocket
                // toward the enemy that hit it.
                this.recoilDirection = transform.position - enemy.transform.position;
                this.recoilDirection *= -1;
                animator.SetTrigger("Hit");
                
                // Reduces the FSM Rocket's health, making sure it is not lesser than 0.
                currentHealth -= damage;
                // The clamp keeps health between 0 and maxHealth, so a hit larger than the
                // remaining health stops at 0. Nothing here reacts when health reaches 0.
                currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
                Debug.Log(currentHealth);
            }
        }
        public GameObject enemyThatHitMe { get; set; }

        // Properties regarding the absorbing of enemies by the FSM Rocket.
        public float absorbTimer { get; set; }
        public bool specialActive { get; set; }
        public float specialTimer { get; set; }
        public bool isAbsorbing { get; set; }
        public int absorbState { get; set; }
        public SpriteRenderer enemySprite { get; set; }
        public GameObject enemyGhost { get; set; }
        
        /// <summary>
        /// Absorb an enemy once the enemy's health is near to 0.
        /// </summary>
        /// <param name="state"> What the enemy will change into. </param>
        /// <param name="enemy"> The enemy the FSM Rocket collided with, will be passed in as an argument. </param>
        public void absorb(int state, GameObject enemy)
        {
            // Destroy the enemy if there is no state to absorb or the FSM Rocket is already absorbing.
            if(state <= 0 || absorbState > 0)
            {
                // An enemy with no absorb state is destroyed outright, and so is any enemy that
                // touches the rocket while a ghost is already attached, because only one ghost is
                // held at a time.
                Destroy(enemy);
                return;
            }

            // A series of assignments and variable changes.
            this.ghostColorChangeCounter = 0;
            this.absorbState = state;
            this.enemyGhost = enemy;
            // This strips the enemy's physics, collider and controller, so the ghost stops chasing
            // and colliding. Its SpriteRenderer and Animator stay in place for the lines below.
            enemy.GetComponent<GeneralEnemyController>().destroyComponents();
            this.enemySprite = enemy.GetComponent<SpriteRenderer>();
            // setGhostPosition overwrites this straight away with sortingOrder - 5, so the ghost
            // always draws behind the rocket's sprite.
            this.enemySprite.sortingOrder = this.sprite.sortingOrder - 6;
            this.enemySprite.color = new Color(1, 1, 1, 0.75f);
            // The timer is set before the ghost is placed, so the first colour choice in
            // setGhostPosition uses the new absorb's time.
            this.absorbTimer = absorbTimeLimit;
            this.setGhostPosition();
        }

        /// <summary>
        /// Checks if the FSM Rocket is in an absorb state or not.
        /// This function is utilized to constantly check absorb state.
        /// </summary>
        private void checkAbsorb()
        {
            // absorbState is the only flag that means a ghost is held: once the timer runs out,
            // the ghost is destroyed and the state returns to 0, which lets absorb accept the next
            // enemy.
            if(absorbState > 0)
            {
                absorbTimer -= Time.deltaTime;
                if(absorbTimer <= 0)
                {
                    Destroy(this.enemyGhost);
                    this.absorbState = 0;
                    Debug.Log("DONE ABSORB");
                }
                else
                {
                    this.setGhostPosition();
                }
            }
        }
        // Setting the absorbed ghost's position to stay on top of the FSM Rocket.
        private void setGhostPosition()
        {
            this.enemySprite.sortingOrder = this.sprite.sortingOrder - 5;
            // The ghost trails opposite the facing direction. For example, with lookDirection (1,
            // 0), ghostspacing 1.5 and the rocket at (4, 2), the ghost goes to (2.5, 2). Its
            // animator is given the same direction, so it faces the way the rocket is facing.
            Vector3 ghostPosition = transform.position;
            ghostPosition.x = transform.position.x - ghostspacing * this.lookDirection.x;
            ghostPosition.y = transform.position.y - ghostspacing * this.lookDirection.y;
            this.enemyGhost.transform.position = ghostPosition;
            this.enemyGhost.GetComponent<Animator>().SetFloat("moveX", lookDirection.x);
            this.enemyGhost.GetComponent<Animator>().SetFloat("moveY", lookDirection.y);

            // Implementing a flicker effect after a certain amount of time has passed to let the player know about it.
            float alpha = 0.6f;
            // Ghost colour by remaining time: white above 10 seconds, steady yellow from 10 down
            // to 5, then a flicker. Each call increments a counter from 0 to 39, turning the ghost
            // yellow at 0 and red at 20, so one flicker cycle lasts 40 calls.
            if(this.absorbTimer <= 5f)
            {
                if(this.ghostColorChangeCounter == 0)
                {
                    this.enemySprite.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, alpha);
                }
                else if(this.ghostColorChangeCounter == 20)
                {
                    this.enemySprite.color = new Color(Color.red.r, Color.red.g, Color.red.b, alpha);
                }
                this.ghostColorChangeCounter += 1;
                if(this.ghostColorChangeCounter >= 40)
                {
                    this.ghostColorChangeCounter = 0;
                }
            }
            else
            {
                if(this.absorbTimer <= 10f)
                {
                    this.enemySprite.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, alpha);
                }
                else
                {
                    this.enemySprite.color = new Color(1, 1, 1, alpha);

                }
            }
        }
    }
}
