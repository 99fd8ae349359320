/*
 * Animator state that steers an enemy ship toward RocketShip. Each update turns the ship when the
 * target is more than 20 degrees off its bow and thrusts forward while below maxSpeed. It also
 * strips sideways velocity. It sets InProximity when the target is close, or clears Found when the
 * target is far or 20 seconds have passed.
 */
using UnityEngine;

public class EnemyShipChasing : StateMachineBehaviour
{
    private float angle;
    private float distance;
    private float movespeed;
    private float turnspeed;
    private float proximityDistance;

    EnemyShipController enemy;
    GameObject RocketShip;
    Rigidbody2D body;
    Vector2 wind;
    Camera camera;
    float timer;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemy = animator.gameObject.GetComponent<EnemyShipController>();
        distance = enemy.searchDistance;
        body = animator.gameObject.GetComponent<Rigidbody2D>();
        movespeed = enemy.speed;
        turnspeed = enemy.turnspeed;
        RocketShip = enemy.RocketShip;
        wind = OceanicWorld.wind;
        timer = 20f;
        proximityDistance = enemy.proximityDistance;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Vector2 distVector = RocketShip.transform.position - animator.transform.position;

        // SignedAngle is positive when the target lies counterclockwise of the ship's up axis, and
        // positive torque turns counterclockwise; the ship turns only while it has velocity.
        angle = Vector2.SignedAngle(animator.gameObject.transform.up, distVector);

        if (angle >= 20 && body.velocity != Vector2.zero)
        {
            body.AddTorque(turnspeed * Time.deltaTime);
        }
        else if(angle <= -20 && body.velocity != Vector2.zero)
        {
            body.AddTorque(-turnspeed * Time.deltaTime);
        }

        if (body.velocity.magnitude <= enemy.maxSpeed)
        {
            Debug.Log("Moving in chase");
            body.AddRelativeForce(new Vector2(0, movespeed * Time.deltaTime));
        }

        // Projects velocity onto the ship's up axis; e.g. velocity (3, 4) with up (0, 1) becomes
        // (0, 4).
        body.velocity = Vector2.Dot(body.velocity, animator.gameObject.transform.up) * animator.gameObject.transform.up.normalized / animator.gameObject.transform.up.sqrMagnitude;

        // The target counts as lost beyond 1.5 times searchDistance, e.g. 15 units for a
        // searchDistance of 10.
        if(distVector.magnitude <= proximityDistance)
        {
            animator.SetBool("InProximity", true);
        }
        else if (distVector.magnitude >= distance * 1.5f || timer <= 0f)
        {
            animator.SetBool("Found", false);
        }

        timer -= Time.deltaTime;
    }
}
