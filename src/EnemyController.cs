/*
 * Holds one enemy's tuning values and the runtime state its animator state behaviours read and
 * write: target, attack flags, damage value, attack permission, invincibility and a scratch
 * memory. Start fills health, caches the Player-tagged objects present at that moment and loads
 * the attack table by EnemyName. Contact with a Player-tagged rocket is resolved here by comparing
 * both sides' attack and invincibility flags, and damage to the enemy drives the Hit and Dead
 * animator parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using Characters.Rocket;


//contains behavior info and stuff
public class EnemyController : MonoBehaviour
{

    /// <summary>
    /// Prefabs for spawned objects; the bow shot state instantiates index 0 as its arrow.
    /// </summary>
    public List<GameObject> externalGameobjects = new List<GameObject>();
    public float maxHealth;


    public int absorbState;
    public float speed;
    public float recoil;
    public float searchRadius;
    public Dictionary<string, attacks> attack = new Dictionary<string, attacks>();
    /// <summary>
    /// Scratch storage shared between state behaviours, such as a remembered target position.
    /// </summary>
    public Dictionary<string, object> memory = new Dictionary<string, object>();

    public float moveTimer;


    public string EnemyName;
    

    public bool isInvincible { get; set; }
    public bool canAttack { get; set; }
    float currentHealth { get; set; }


    

    public GameObject[] players { get; set; }


    public bool atkActive { get; set; }
    public float atk { get; set; }
  
    
    
    Animator animator;

    
    public Vector2  lookDirection;
    public Vector3 recoilDirection { get; set; }

    public GameObject target { get; set; }




    private void Start()
    {
        currentHealth = maxHealth;
        players = GameObject.FindGameObjectsWithTag("Player");
        canAttack = true;
        animator = gameObject.GetComponent<Animator>();
        atkActive = false;

        
        recoilDirection = Vector3.zero;
        isInvincible = false;


        attack = EnemyAttackBank.generateAttackDict(EnemyName);

    }
    void Update()
    {

    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag != "Player")
        {
            return;
        }
        FSMRocketController rocket = collision.gameObject.GetComponent<FSMRocketController>();
        if (rocket != null)
        {
           
            // When both sides are mid-attack, nobody takes damage and both get a fixed diagonal
            // shove in opposite directions. Otherwise whichever side is attacking hurts the other,
            // unless the other is invincible.
            if (atkActive && !rocket.isInvincible && rocket.atkActive && !isInvincible)
            {
               
                


                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(500, 500));
                this.GetComponent<Rigidbody2D>().AddForce(new Vector2(-500, -500));
            }
            else if (atkActive && !rocket.isInvincible)
            {
                rocket.changeHealth(atk, gameObject);
            }
            else if(rocket.atkActive && !isInvincible)
            {
                changeHealth(rocket.atk, collision.gameObject);

            }
        }

    }

    /// <summary>
    /// Example: maxHealth 10, health 2 and damage 3 give -1, so Dead is set, and then the clamp
    /// stores 0.
    /// </summary>
    void changeHealth(float damage, GameObject attacker)
    {

        animator.SetTrigger("Hit");
        currentHealth -= damage;
       
        target = attacker;

       
        // Points from the attacker to this enemy and is normalized, so the size of the hurt
        // state's push depends only on recoil.
        recoilDirection = gameObject.transform.position - attacker.transform.position;
        recoilDirection = recoilDirection.normalized;
       

        if (currentHealth <= 0)
        {
            animator.SetBool("Dead", true);
        }
        else
        {
            animator.SetBool("Dead", false);
        }
       

        currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
    }

}
