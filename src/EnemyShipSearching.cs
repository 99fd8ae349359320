/*
 * Animator state for an enemy ship roaming before it finds RocketShip. It alternates a straight
 * phase of 4 to 10 seconds with a clockwise turning phase of 2 to 4 seconds. In both phases it
 * thrusts forward while under maxSpeed and keeps velocity along the ship's axis. It sets Found
 * once RocketShip is within searchDistance.
 */
using UnityEngine;

public class EnemyShipSearching : StateMachineBehaviour
{
    float speed;
    float turnspeed;
    Rigidbody2D body;
    Vector2 wind;
    GameObject RocketShip;
    float angle;
    float distance;
    float moveTimer;
    float turnTimer;
    float rotation;
    Vector2 move;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {      
        EnemyShipController controller = animator.gameObject.GetComponent<EnemyShipController>();
        speed = controller.speed;
        turnspeed = controller.turnspeed;
        distance = controller.searchDistance;
        wind = OceanicWorld.wind;
        body = animator.gameObject.GetComponent<Rigidbody2D>();
        moveTimer = Random.Range(4f, 10f);
        move = new Vector2(Random.Range(0, 1), Random.Range(0, 1));
        move.Normalize();
        RocketShip = controller.RocketShip;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only one timer runs at a time: when moveTimer reaches zero a turn timer starts, and when
        // that ends a new move timer starts.
        if (moveTimer > 0)
        {
            turnTimer = 0;
            moveTimer -= Time.deltaTime;
            if (moveTimer <= 0)
            {
                turnTimer = Random.Range(2f, 4f);
            }
        }
        else if (turnTimer > 0)
        {
            moveTimer = 0;
            turnTimer -= Time.deltaTime;
            // Negative torque turns the ship clockwise.
            body.AddTorque(-turnspeed * Time.deltaTime);
            if (turnTimer <= 0)
            {
                moveTimer = Random.Range(4f, 10f);
            }
        }

    
        if (body.velocity.magnitude <= animator.gameObject.GetComponent<EnemyShipController>().maxSpeed)
        {
            body.AddRelativeForce(new Vector2(0, speed * Time.deltaTime));
        }
        // Projecting onto -up gives the same vector as projecting onto up, which removes sideways
        // drift.
        body.velocity = Vector2.Dot(body.velocity, -animator.gameObject.transform.up) * -animator.gameObject.transform.up.normalized / animator.gameObject.transform.up.sqrMagnitude;

        //check for ship inside search radius
        if ((RocketShip.transform.position - animator.gameObject.transform.position).magnitude <= distance)
        {
            animator.SetBool("Found", true);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
