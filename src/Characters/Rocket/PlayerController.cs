/*
 * Drives the player's rocket from keyboard input. It moves the body, runs a rolling attack that
 * dashes out and back, and runs a "stoneman" power that freezes the rocket in place while it is
 * absorbing. Update reads the input, updates the animator, then calls checkInvincible and
 * checkAttack. FixedUpdate turns the resulting flags (stoneManActive, rolling, isHit) into
 * movement, in that order of priority. atkActive, isCoolDown and atkTimer are shared between these
 * paths, so roll, stoneman and cooldown never overlap: a new action starts only when no attack is
 * active and there is no cooldown.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Feedbacks;

namespace Characters.Rocket
{
    /// <summary>
    /// Script that handles controls for the rocket that the player is controlling.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        // Components of the player.
		private Rigidbody2D rigidbody2d;
        private BoxCollider2D boxCollider;
        private Animator animator;
        private SpriteRenderer sprite;
        private Color baseColor;
        /// <summary>
        /// Starts facing right and keeps the last non-zero input direction, normalised, so a roll
        /// or ghost always has a direction even when no key is held.
        /// </summary>
        private Vector2 lookDirection = new Vector2(1,0);

        // Public fields to be modified.
        public float spd = 3f;
        /// <summary>
        /// The sign matters: checkRoll sets this to +6 for the outward dash and -6 for the return.
        /// </summary>
        private float rollSpd = 6f;

        public Color cooldownClr = new Color(0.6509434f, 0.6509434f, 0.6509434f);

        public float rollCoolDown = 1f;

        // Private fields of the player.
        private float vertical, horizontal;
        private float speed;
        public bool canMove;

        private List<GameObject> allies = new List<GameObject>();
        private int absorbState;

        private float atkTimer;
        private float absorbTimer;
        
        private bool rolling;

        // Timer for how long the rocket has been reduced in speed for after stonemanning.
        private bool rollReturning;
        /// <summary>
        /// Seconds of slowed movement that remain. checkCooldown applies cooldownSpd until this
        /// reaches 0.
        /// </summary>
        private float cooldown;
        private bool isCoolDown;
        public float cooldownSpd;

        // Attribute to track player's health.
        public int maxHealth = 10;
        private int currentHealth;

        private bool isHit;
        private float hitTimer;
        /// <summary>
        /// Negative by default. ChangeHealth stores the direction from the rocket to damagePos, so
        /// the recoil moves away from damagePos at 6 units per second.
        /// </summary>
        public float hitRecoil = -6f;
        private Vector2 damageRoll;
        public float timeInvincible = 2f;
        private float invincibleTimer;
        // Start is called before the first frame update.
        void Start()
        {
            // Assigning components.
            animator = GetComponent<Animator>();
            rigidbody2d = GetComponent<Rigidbody2D>();
            currentHealth = maxHealth;
            sprite = GetComponent<SpriteRenderer>();
            this.absorbState = 0;
            this.speed = spd;
            this.stoneManActive = false;
            
            // Sets base color.
            this.baseColor = sprite.color;
            this.canMove = true;
        }

        // Parameters for facing directions. Direction that the rocket is facing.
        public float lookDirX { get; set; }
        public float lookDirY { get; set; }
        
        // Enemy hit variable to detect if we hit an enemy.
        public bool enemyHit { get; set; }

        // Update is called once per frame.
        void Update()
        {
            // For halting while reading dialogs.
            if(!this.canMove)
            {
                // Zeroing the velocity and returning early skips input, the animator and every
                // timer, so cooldowns, rolls and invincibility are all paused while canMove is
                // false.
                this.rigidbody2d.velocity = Vector2.zero;
                return;
            }
            // Player input.
            horizontal = Input.GetAxis("Horizontal");
            vertical = Input.GetAxis("Vertical");
            Vector2 move = new Vector2(horizontal, vertical);

            // Update animator based on player input.
            if(!Mathf.Approximately(move.x, 0.0f) || !Mathf.Approximately(move.y, 0.0f))
            {
                // Only non-zero input changes the facing, so releasing the keys keeps the last
                // direction instead of resetting it.
                this.lookDirection.Set(move.x, move.y);
                this.lookDirection.Normalize();
            }

            // The animator is not touched during a hit or stoneman, so the hit direction set in
            // ChangeHealth, and the zero speed set by stoneMan, are not overwritten.
            if(!this.isHit && !this.stoneManActive)
            {
                animator.SetFloat("Look X", this.lookDirection.x);
                animator.SetFloat("Look Y", this.lookDirection.y);
                animator.SetFloat("Speed",move.magnitude);
            }

            // Invincibility runs before the attack logic in each frame.
            this.checkInvincible();
            this.checkAttack();


        }

        // Fixed update gets called every 0.02 seconds.
        private void FixedUpdate() 
        {
            // For halting while reading dialogs.
            if(!this.canMove)
            {
                return;
            }
            Vector2 position = rigidbody2d.position;
            // The stoneman check runs before the roll and hit checks. stoneMan also makes the body
            // Static, so no MovePosition is called while it is active.
            if(this.stoneManActive)
            {
                return;
            }
            // Rolling attack.
            if(this.rolling)
            {
                // Inside FixedUpdate, Time.deltaTime gives the fixed step. At rollSpd 6, a full
                // 0.5 s outward phase moves 3 units along the direction locked in rollAttack, and
                // the -6 return phase moves the same 3 units back.
                position.x = position.x + rollSpd * this.lookDirX * Time.deltaTime;
                position.y = position.y + rollSpd * this.lookDirY * Time.deltaTime;
                rigidbody2d.MovePosition(position);
            }
            else if(this.isHit)
            {
                // Recoil movement replaces normal input while isHit is set, so the player cannot
                // steer until checkInvincible clears it.
                position.x = position.x + this.damageRoll.x * hitRecoil * Time.deltaTime;
                position.y = position.y + this.damageRoll.y * hitRecoil * Time.deltaTime;
                rigidbody2d.MovePosition(position);
            }    
            // Normal movement
            else
            {
                // speed is spd normally, cooldownSpd during a cooldown, and 0 after stateSetup
                // enters stoneman.
                position.x = position.x + speed * horizontal * Time.deltaTime;
                position.y = position.y + vertical * speed * Time.deltaTime;
                rigidbody2d.MovePosition(position);
            }

        }

        public float atk { get; set; }
        public bool atkActive { get; set; }
        public bool stoneManActive { get; set; }

        
        /// <summary>
        /// Function that initializes a rolling attack.
        /// </summary>
        private void rollAttack()
        {
            // Each roll starts with a 0.5 s outward phase and atk 1, which the collision side
            // reads as the damage dealt.
            this.rollReturning = false;
            this.atkActive = true;
            this.atkTimer = 0.5f;
            this.atk = 1f;
            // The facing is copied into lookDirX and lookDirY, so the dash keeps going the same
            // way even if the input changes partway through it.
            this.lookDirX = this.lookDirection.x;
            this.lookDirY = this.lookDirection.y;
            animator.SetTrigger("Attack");
            this.rolling = true;
        }

        /// <summary>
        /// Changes what the PlayerController's state is, to be used with absorb powers.
        /// </summary>
        private void stateSetup()
        {
            // The state that allows the PlayerController to freeze in place.
            if(this.absorbState == 1)
            {
                // Entering stoneman sets atkActive with a 5 s atkTimer. From the next frame,
                // checkAttack sends control to checkAbsorb and then stoneMan, not to the roll.
                sprite.color = Color.yellow;
                atkActive = true;
                atkTimer = 5;
                speed = 0;
            }
            else
            {
                sprite.color = Color.white;
            }
        }

        /// <summary>
        /// State 1 grants the stoneman power for 60 seconds and shows it with a green base colour.
        /// Any other value, including 0 from checkAbsorbTime, clears the power and resets the
        /// colour to white.
        /// </summary>
        public void absorb(int state)
        {
            this.absorbState = state;
            if(this.absorbState == 1)
            {
                this.baseColor = Color.green;
                this.absorbTimer = 60;
                this.sprite.color = this.baseColor;
            }
            else
            {
                this.absorbState = 0;
                this.baseColor = Color.white;
                this.sprite.color = this.baseColor;
            }
        }
        

        /// <summary>
        /// Function to handle the stoneman power.
        /// </summary>
        private void stoneMan()
        {
            // Makes Rocket unable to move.
            rigidbody2d.bodyType = RigidbodyType2D.Static;
            // 5 seconds
            atkTimer -= Time.deltaTime;
            // stoneMan runs once per frame and reduces atkTimer each time. Starting from 5 s, it
            // ends on the first frame where atkTimer or absorbTimer drops below 0.
            sprite.color = Color.yellow;
            this.stoneManActive = true;
            speed = 0f;
            atkActive = true;
            animator.SetFloat("Speed",0f);

            if(atkTimer < 0.0f || this.absorbTimer < 0.0f)
            {
                // The power is cleared only when the 60 s absorb time has run out as well.
                // Otherwise absorbState stays at 1 and Q can start another stoneman after the
                // cooldown.
                if(absorbTimer <= 0)
                {
                    absorb(0);
                    atkTimer = 0;
                }
                this.stoneManActive = false;
                sprite.color = baseColor;
                speed = spd;
                atkActive = false;
                // A stoneman always ends with a fixed 5 s cooldown and a Dynamic body again. A
                // roll ends with rollCoolDown instead.
                cooldown = 5;
                isCoolDown = true;
                rigidbody2d.bodyType = RigidbodyType2D.Dynamic;
            }
        }

        /// <summary>
        /// Checks for attacking situations such as when the PlayerController is in an attack state
        /// or if an enemy is hit while rolling.
        /// </summary>
        private void checkAttack()
        {
            // The absorb timer runs down during every other state, including rolls and cooldowns.
            if(this.absorbState != 0)
            {
                this.checkAbsorbTime();
            }
            // Branch order sets priority: an active attack first, then the cooldown, and only then
            // new input. C and Q are therefore ignored while a roll, a stoneman or a cooldown is
            // in progress.
            if(atkActive)
            {
                if(this.rolling)
                {
                    this.checkRoll();
                }
                else
                {
                    this.checkAbsorb();
                }
            }
            else if(isCoolDown)
            {
                this.checkCooldown();
            }
            else if(!atkActive && !isCoolDown)
            {
                // C is checked before Q, so pressing both in the same frame starts only the roll.
                if(Input.GetKeyDown(KeyCode.C))
                {
                    rollAttack();
                    this.enemyHit = false;
                }
                else if(Input.GetKeyDown(KeyCode.Q))
                {
                    Debug.Log(this.absorbState);
                    stateSetup();
                }
            }

        }

        /// <summary>
        /// Checks if the rolling attack state is true.
        /// </summary>
        private void checkRoll()
        {
            // A roll has two timed phases. It goes outward for 0.5 s, or ends that phase early
            // when enemyHit is set, then returns for a fresh 0.5 s with rollSpd reversed.
            atkActive = true;
            if(!rollReturning)
            {
                atkTimer -= Time.deltaTime; // 0.5s
                rollSpd = 6f;
                // After a hit at 0.2 s, the return phase still lasts 0.5 s with rollSpd reversed,
                // which is longer than the outward phase.
                if(atkTimer < 0.0f || this.enemyHit)
                {
                    rollReturning = true;
                    atkTimer = 0.5f;
                }
            }
            // The outward phase can switch to returning and take its first returning step in the
            // same frame.
            if(rollReturning)
            {
                atkTimer -= Time.deltaTime;
                rollSpd = -6f;
                if(atkTimer < 0.0f)
                {
                    this.rolling = false;
                    rollReturning = false;
                    atk = 0f;
                    atkActive = false;
                    this.enemyHit = false;
                    // The roll finishes by clearing the attack and hit flags and starting the
                    // rollCoolDown slowdown.
                    cooldown = rollCoolDown;
                    isCoolDown = true;
                }
            }
        }

        // Absorb state timer limit.
        public void checkAbsorbTime()
        {
            // The timer is reset through absorb(0) only on the frame after it reaches 0 or below,
            // so one extra frame of the power is possible.
            if(this.absorbTimer <= 0)
            {
                this.absorb(0);
            }
            else
            {
                this.absorbTimer -= Time.deltaTime;
            }
        }
        
        /// <summary>
        /// Checks for the cooldown state of the PlayerController.
        /// </summary>
        private void checkCooldown()
        {
            // During a cooldown the rocket is tinted cooldownClr and moves at cooldownSpd. The
            // frame after cooldown reaches 0 restores baseColor and spd and ends the cooldown.
            if(cooldown > 0)
            {
                isCoolDown = true;
                sprite.color = cooldownClr;
                cooldown -= Time.deltaTime;
                // If cooldownSpd is left at 0, the rocket cannot move at all during a cooldown.
                speed = cooldownSpd;
            }
            else
            {
                sprite.color = baseColor;
                speed = spd;
                isCoolDown = false;
            }
        }

        /// <summary>
        /// Checks for the absorb state of the PlayerController.
        /// </summary>
        private void checkAbsorb()
        {
            if(this.absorbState == 1)
            {
                stoneMan();
                Debug.Log("In stoneman");
            }
        }

        // Current health of the rocket.
        public int health{ get { return currentHealth; } }

        // Property of whether the rocket is in recoiling state;
        public bool recoil
        {
            get
            {
                return isHit;
            }
        }

        /// <summary>
        /// Changes the sprite colour to red when the rocket is in a recoiling state.
        /// </summary>
        private void checkInvincible()
        {
            // While isHit is set, the sprite alternates between red and baseColor on every frame,
            // giving a flicker. It ends once timeInvincible seconds have passed.
            if(isHit)
            {
                invincibleTimer -= Time.deltaTime;
                // The comparison is an exact colour match, so when baseColor changes during a hit
                // the flicker can start from either colour.
                if(sprite.color.Equals(baseColor))
                {
                    sprite.color = Color.red;
                }
                else
                {
                    sprite.color = baseColor;
                }
                if(invincibleTimer < 0)
                {
                    isHit = false;
                    sprite.color = baseColor;
                }
            }
        }
        /// <summary>
        /// Changes rocket's health by putting the rocket in a recoiling state.
        /// </summary>
        /// <param name="amount">Amount to change the rocket's health by</param>
        /// <param name="damagePos">Position that the damage was dealt from</param>
        public void ChangeHealth(int amount, Vector2 damagePos)
        {
            // A negative amount is damage and a positive amount heals. Only damage starts a
            // recoil.
            if(amount < 0) // Losing health.
            {
                    Vector2 position = rigidbody2d.position;
                 
                // Damage taken during a recoil, a roll or a stoneman is dropped completely: health
                // does not change either, because the method returns before the clamp.
                if(isHit || rolling || this.stoneManActive) // If rolling, recoil cannot be disrupted.
                    return;
                isHit = true;
                // damageRoll also sets the Look parameters on the next lines, so the hit animation
                // faces along damageRoll.
                this.damageRoll = -(position - damagePos).normalized;
                // Makes sure to get out of rolling attack.
                cooldown = 0;
                animator.SetFloat("Look X", this.damageRoll.x);
                animator.SetFloat("Look Y", this.damageRoll.y);
                animator.SetTrigger("Hit");
                // The same timer controls the red flicker, the recoil movement and how long new
                // damage is ignored.
                invincibleTimer = timeInvincible;
            }

            // Changes health.
            currentHealth = Mathf.Clamp(currentHealth + amount, 0, maxHealth);
            // Health is kept between 0 and maxHealth. For example, 3 health and a hit of -5 gives
            // 0, which destroys the rocket's GameObject.
            Debug.Log("HP:" + currentHealth + "/" + maxHealth);

            if(currentHealth <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
