/*
 * Shows health by shrinking this object's x scale in step with the current health of its parent
 * player or enemy. The controller is looked up once in Awake, and a player is preferred over an
 * enemy.
 */
using UnityEngine;

namespace freeBattleTEST
{
    public class healthbarnoslider : MonoBehaviour
    {
        private playerController player;
        private enemyController enemy;
        public float ogSize;
        public float newSize;
        public Vector2 scale;
        // Start is called before the first frame update
        void Awake()
        {
            player = GetComponentInParent<playerController>();
            if (player == null)
            {
                enemy = GetComponentInParent<enemyController>();
            }
            
            // Width at full health. For example, an ogSize of 2 at 30 of 120 health gives a width
            // of 0.5.
            ogSize = transform.localScale.x;
        }

        // Update is called once per frame
        void Update()
        {
            if (player != null)
            {
                newSize = player.currentHealth * ogSize / player.maxHealth;
            }
            else if (enemy != null)
            {
                newSize = enemy.currentHealth * ogSize / enemy.maxHealth;
            }

            // If neither controller was found, newSize keeps its last value. Assigning a Vector2
            // sets the z scale to 0.
            transform.localScale = new Vector2(newSize, transform.localScale.y);
            
            // A public copy of the applied scale, so it shows in the Inspector.
            scale = transform.localScale;
        }
    } 
}
