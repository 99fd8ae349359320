/*
 * Lets a villager wander while canMove is set: like the melee enemy's search state it holds a
 * random heading for moveTimer plus or minus one second and pushes its body along it. DialogueHolder
 * clears canMove when the player talks to it, and from then on the villager holds still.
 */
using UnityEngine;

namespace Characters.NPC
{
    public class NPCMovement : MonoBehaviour
    {
        public bool canMove = true;
        public float speed;
        public float moveTimer;

        private Rigidbody2D body;
        private Vector2 direction;
        private float timer;

        void Start()
        {
            body = GetComponent<Rigidbody2D>();
        }

        void FixedUpdate()
        {
            if(!canMove)
            {
                body.velocity = Vector2.zero;
                return;
            }
            // A new heading is picked once the current one has been held for its time.
            if(timer <= 0)
            {
                timer = Random.Range(moveTimer - 1, moveTimer + 1);
                direction = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
            }
            timer -= Time.deltaTime;
            body.AddForce(direction * speed);
        }
    }
}
