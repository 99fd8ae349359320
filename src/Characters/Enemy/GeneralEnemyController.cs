/*
 * Makes an enemy ship chase the FSM rocket, steer around obstacles and resolve collisions with it.
 * FixedUpdate gets a direction from GetMovementIntention, runs the recoil flicker, and then
 * applies either a chase force or a knockback force. OnCollisionEnter2D decides whether the rocket
 * absorbs the ship, damages it, or takes damage from it. A ship weakened to 20% health or less can
 * be absorbed, and destroyComponents strips it down so the rocket can carry it as a ghost.
 */
using UnityEngine;
using Characters.Rocket;

namespace Characters.Enemy
{
    public class GeneralEnemyController : MonoBehaviour
    {
        // A list of game objects in the scene to be avoided when tracing the player.
        GameObject [] obstacles;

        // Enemy components.
        Animator animator;
        SpriteRenderer sprite;
        Rigidbody2D body;

        Animator rocketAnimator;

        // Public fields of the enemy.
        public int absorbState;
        public float MaxHealth;
        public float health {get; set;}
        public float Speed;
        public float searchRange;
        public GameObject player;

        // Checking variables.
        public int atkTimer {get; set;}
        public int atkActive {get; set;}
        // Can the enemy move?
        public int canMove {get; set;}

        // Hit recoil.
        public float hitRecoil;
        public float atk;

        // Checking statuses.
        // Invincible upon hit.
        public float invincibleTimer;
        public bool isInvincible {get; set;}
        // Recoil check.
        private Vector2 rocketForce;
        private int recoilColor;

        private Color baseColor;
        private float timeInvincible;

        Vector2 movement;

        // Whether the enemy is weak enough to be absorbed.
        private bool canBeAbsorbed;

        // Start is called before the first frame update
        void Start()
        {
            // The obstacle list is built only once, so obstacles tagged later are not avoided.
            obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
            animator = GetComponent<Animator>();
            sprite = GetComponent<SpriteRenderer>();
            body = GetComponent<Rigidbody2D>();
            this.health = MaxHealth;
            canMove = 1;
            this.baseColor = sprite.color;
            Debug.Log(obstacles.Length);
            this.isInvincible = false;

            // player must be assigned before Start, or this line throws.
            rocketAnimator = player.gameObject.GetComponent<Animator>();
            canBeAbsorbed = false;
        }

        // FixedUpdate is called every 0.02 seconds.
        private void FixedUpdate() 
        {
            // The animator direction is updated only for non-zero movement, so a ship that stops
            // keeps facing its last direction.
            movement = GetMovementIntention();
            if(!Mathf.Approximately(movement.x, 0.0f) || !Mathf.Approximately(movement.y, 0.0f))
            {
                animator.SetFloat("moveX", movement.normalized.x);
                animator.SetFloat("moveY", movement.normalized.y);
            }

            // Checks for recoil and cooldowns
            this.universalChecks();
            
            
            // While invincible, the ship is pushed along the rocket's lookDirection instead of
            // chasing. canMove is an int used as a 0 or 1 multiplier, so 0 cancels both forces.
            if(isInvincible)
            {
                body.AddForce(hitRecoil * this.rocketForce * Time.deltaTime * canMove);
            }
            else
            {
                body.AddForce(Speed * movement * Time.deltaTime * canMove);
            }
            // Zeroing the velocity after adding force means no momentum carries over from earlier
            // steps. Each step's motion comes only from the force added in that step.
            body.velocity = Vector2.zero;
        }

        /// <summary>
        /// Function to do the checks before updating position
        /// </summary>
        private void universalChecks()
        {
            this.recoil();
        }

        /// <summary>
        /// Movement code for enemy ships.
        /// </summary>
        private Vector2 GetMovementIntention()
        {
            // The ship does not chase while the player object has no FSMRocketController or the
            // rocket is invincible.
            FSMRocketController rocketController = player.GetComponent<FSMRocketController>();
            if(rocketController == null || rocketController.isInvincible)
            {
                return Vector2.zero;
            }
            Vector2 objective = (player.transform.position - transform.position);

            // With no obstacles and the player in searchRange, the direct direction to the player
            // is returned.
            if(obstacles.Length == 0 && objective.magnitude <= this.searchRange)
            {
                return objective.normalized;
            }
            
            // Steering away from obstacles.
            float stepMagnitude;
            foreach(var obstacle in obstacles)
            {
                Vector2 obstaclePos = (obstacle.transform.position - transform.position);
                // Each obstacle pushes the target vector away from itself with weight 1 / (1 +
                // d³). At distance 1 the push is 0.5, and at distance 2 it is 1/9, about 0.11, so
                // only close obstacles bend the path.
                stepMagnitude = 1.0f / (1f + obstaclePos.magnitude * obstaclePos.magnitude * obstaclePos.magnitude);
                obstaclePos.Normalize();
                objective = objective - obstaclePos * stepMagnitude;
            }
            // The range check uses the steered vector. For example, with searchRange 8 and the
            // player 10 units away, the ship stays still.
            if(objective.magnitude > this.searchRange)
            {
                return Vector2.zero;
            }
            return objective.normalized;   
        }

        /// <summary>
        /// Handles collisions with the FSM Rocket: being absorbed, taking damage or dealing damage.
        /// </summary>
        /// <param name="collision">The collision that occurred.</param>
        private void OnCollisionEnter2D(Collision2D collision)
        {
            // Only collisions with an object that has an FSMRocketController are handled.
            // rocketForce is then recorded for the knockback.
            FSMRocketController rocketController = collision.gameObject.GetComponent<FSMRocketController>();
            if(rocketController == null)
            {
                return;
            }
            this.rocketForce = rocketController.lookDirection;
            // Absorbing takes priority over damage, so an absorbable ship touched by an absorbing
            // rocket is absorbed and not damaged.
            if(rocketController.isAbsorbing && canBeAbsorbed)
            {
                rocketController.absorb(absorbState, this.gameObject);
            }
            else if(rocketController.atkActive)
            {
                changeHealth(rocketController.atk);
            }
            else if(!rocketController.atkActive)
            {
                // The rocket's facing is set to the reverse of this ship's movement before the hit
                // is applied. That changes where an absorbed ghost trails behind the rocket.
                rocketController.lookDirection.x = -1f * movement.x;
                rocketController.lookDirection.y = -1f * movement.y;
                rocketController.changeHealth(atk, this.gameObject);
            }
        }

        /// <summary>
        /// Checks if the enemy is invincible or not.
        /// </summary>
        /// <param name="damage">Damage dealt to the enemy.</param>
        private void changeHealth(float damage)
        {
            // Each hit starts an invincibility window of invincibleTimer seconds, during which
            // further hits are ignored.
            if(!isInvincible)
            {
                isInvincible = true;
                timeInvincible = invincibleTimer;
                health -= damage;
                health = Mathf.Clamp(health, 0, MaxHealth);
                sprite.color = Color.red;
                // Health at 0 destroys the ship. At 20% of MaxHealth or less it turns yellow and
                // becomes absorbable. For example, with MaxHealth 10 and atk 1, the eighth hit
                // leaves 2 health and makes it absorbable.
                if(health <= 0)
                {
                    Destroy(this.gameObject);
                }
                else if(health <= MaxHealth*0.2f)
                {
                    baseColor = Color.yellow;
                    sprite.color = baseColor;
                    canBeAbsorbed = true;
                }
            }
        }
        
        /// <summary>
        /// Handles the recoil for the enemy when it collides with the FSM Rocket.
        /// Helps prevent multiple hits by the FSM Rocket in the short run.
        /// </summary>
        private void recoil()
        {
            if(isInvincible)
            {
                // recoilColor cycles 0, 1, 2, 3, switching to baseColor at 0 and to red at 2, so
                // the ship flickers once every four fixed steps.
                if(recoilColor == 0 && sprite.color == Color.red)
                {
                    sprite.color = baseColor;
                }
                else if(recoilColor == 2)
                {
                    sprite.color = Color.red;
                }
                recoilColor++;
                if(recoilColor >= 4)
                {
                    recoilColor = 0;
                }
                // The timer is checked before it is reduced, so invincibility ends on the step
                // after timeInvincible reaches 0 or below.
                if(timeInvincible <= 0)
                {
                    isInvincible = false;
                    sprite.color = baseColor;
                }
                timeInvincible -= Time.deltaTime;
            }
        }

        /// <summary>
        /// Removes the physics body, collider, sorter and this controller, leaving the
        /// SpriteRenderer and Animator for the rocket to move as a ghost. Unity carries out these
        /// Destroy calls at the end of the frame.
        /// </summary>
        public void destroyComponents()
        {
            Destroy(this.gameObject.GetComponent<Rigidbody2D>());
            Destroy(this.gameObject.GetComponent<BoxCollider2D>());
            Destroy(this.gameObject.GetComponent<Gameplay.SpriteSorter>());
            Destroy(this);
        }
    }
}
