/*
 * Acts as a template object in the scene. createSlash clones it as a child of the attacker, sets
 * its position, rotation, size and colour from the attacker's facing, and returns the clone for
 * the caller to destroy. On collision the clone applies its attacker's active attack to a
 * character on the other side, telling the sides apart by which controller its parent has.
 */
using UnityEngine;

namespace freeBattleTEST
{
    public class Slash : MonoBehaviour
    {

        // Start is called before the first frame update
        void Awake()
        {
            
        }

        // Update is called once per frame
        void Update()
        {

        }

        public GameObject createSlash(Color color, BoxCollider2D boxCollider2D, Vector2 lookDir, Transform parent)
        {
            // Cloning the whole object also copies this component, so each clone handles its own
            // collisions.
            GameObject slash = Instantiate(gameObject, parent);
		
            // Offset from the parent's position by half the collider size along lookDir. For
            // example, size (1, 2) with lookDir (0, -1) places the slash 1 unit below.
            slash.transform.position =(boxCollider2D.bounds.size / 2) * lookDir + (Vector2) parent.position;
		
            // Exact comparisons match only axis-aligned unit facings; any other lookDir keeps the
            // template's rotation and scale.
            if (lookDir == new Vector2(1, 0))
            {
                slash.transform.rotation = Quaternion.identity;
            }
            else if (lookDir == new Vector2(-1, 0))
            {
                slash.transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            else if (lookDir == new Vector2(0, 1))
            {
                slash.transform.rotation = Quaternion.Euler(0, 0 , 90);
                // Facings of up and down also halve the x scale and double the y scale.
                slash.transform.localScale = new Vector2(slash.transform.localScale.x / 2, slash.transform.localScale.y * 2);
            }
            else if (lookDir == new Vector2(0, -1))
            {
                slash.transform.rotation = Quaternion.Euler(0, 0 , -90);
                slash.transform.localScale = new Vector2(slash.transform.localScale.x / 2, slash.transform.localScale.y * 2);
            }
            
            slash.GetComponent<SpriteRenderer>().color = color;

            return slash;
        }

        
        private void OnCollisionEnter2D(Collision2D collision)
        {
            // Only hits between a player and an enemy count; hits on the same side match neither
            // branch and do nothing.
            playerController enemyCollisionWithPlayer = collision.gameObject.GetComponent<playerController>();

            //Hit player
            if (enemyCollisionWithPlayer != null && transform.parent.gameObject.GetComponent<playerController>() == null)
            {
                enemyController attacker = transform.parent.gameObject.GetComponent<enemyController>();
                
                // Damage and knockback are read from the attacker's atkActive at the moment of the
                // hit.
                float damage = attacker.atkActive.attackDamage;
                float knockback = attacker.atkActive.knockback;
                // The push follows the attacker's facing, not the contact point.
                enemyCollisionWithPlayer.changeHealth(-damage, transform.parent.gameObject, knockback, attacker.lookDir);
                
                return;
            }
            
            enemyController enemyCollisionWithEnemy = collision.gameObject.GetComponent<enemyController>();
            
            if (enemyCollisionWithEnemy != null && transform.parent.gameObject.GetComponent<enemyController>() == null)
            {
                playerController attacker = transform.parent.gameObject.GetComponent<playerController>();
                
                float damage = attacker.activeAtk.attackDamage;
                float knockback = attacker.activeAtk.knockback;
                // Arguments follow the enemy method's order, with direction before knockback.
                enemyCollisionWithEnemy.changeHealth(-damage, transform.parent.gameObject, attacker.lookDir, knockback);
                
                return;
            }
        }
    }
}
