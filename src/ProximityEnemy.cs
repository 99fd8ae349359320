/*
 * Animator state behaviour that steers an enemy to keep the target broadside-on and fire at it
 * while the InProximity state runs. OnStateEnter copies tuning values and references from the
 * EnemyShipController on the same object. OnStateUpdate then measures the signed angle each frame
 * from the enemy's forward axis to the target. Near plus or minus 90 degrees it fires the cannon
 * on that side; otherwise it applies torque to turn. It thrusts forward while below maxSpeed and
 * clears InProximity once the target is beyond proximityDistance.
 */
using UnityEngine;
  
public class ProximityEnemy : StateMachineBehaviour
{
    float angle;
    float turnspeed;
    float proximityDistance;
    float movespeed;
    float marginOfError;
    Vector2 wind;
    Rigidbody2D body;
    GameObject RocketShip;
    EnemyShipController enemy;

    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    enemy = animator.gameObject.GetComponent<EnemyShipController>();
    proximityDistance = enemy.proximityDistance;
    body = animator.gameObject.GetComponent<Rigidbody2D>();
    movespeed = enemy.speed;
    turnspeed = enemy.turnspeed;
    RocketShip = enemy.RocketShip; 
    wind = OceanicWorld.wind;
    marginOfError = enemy.marginOfError;
    }

   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    // Vector from enemy to target in world space; its length is reused at the end as the distance
    // check.
    Vector2 direction = RocketShip.transform.position - animator.transform.position;

    //A positive angle indicates that the enemy is to the right, negative angle the enemy is to the left
    angle = Vector2.SignedAngle(animator.gameObject.transform.up, direction);
    // Firing band: with marginOfError 10, an angle of 85 lies between 80 and 100 and fires with
    // LaunchCannon(false).
    if((angle >= 90f-marginOfError && angle <= 90f+marginOfError) || (angle <= -(90f-marginOfError) && angle >= -(90f+marginOfError)) ) 
    {   
        if(angle > 0)  
            enemy.LaunchCannon(false);
        else
            enemy.LaunchCannon(true);
    }
  //We want to place the enemies to be facing the Rocketship.
        else if( (angle < 90f-marginOfError && angle >=0) || (angle < -90f-marginOfError && angle >= -180))
        {
            //turn towards
            body.AddTorque(-turnspeed*Time.deltaTime);

        }
        else if( (angle > 90f+marginOfError  && angle <= 180) || (angle >= -90f+marginOfError && angle < 0))
        {
            // Positive torque turns the body counter-clockwise, which lowers the signed angle;
            // with marginOfError 10, an angle of 120 is pushed down toward the 100-degree edge of
            // the firing band.
            body.AddTorque(turnspeed * Time.deltaTime);
        }
        //Check if too fast
        if(body.velocity.magnitude <= enemy.maxSpeed){
            Debug.Log("Moving in proximity");
            // Thrust is along the enemy's own up axis and scaled by deltaTime; above maxSpeed it
            // is skipped and the ship coasts.
            body.AddRelativeForce(new Vector2(0, movespeed*Time.deltaTime));
        }

    if(direction.magnitude > proximityDistance){
        //This enemy can no longer see the rocket, Therefore turns off proximity
        animator.SetBool("InProximity", false);
    }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
