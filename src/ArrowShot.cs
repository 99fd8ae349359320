/*
 * Projectile that is pushed once by launch. When it hits an object carrying FSMRocketController,
 * it deals dmg credited to the shooter and destroys itself; other hits leave it alive.
 */
using UnityEngine;
using Characters.Rocket;
public class ArrowShot : MonoBehaviour
{
    Rigidbody2D body;
    public float dmg;
    GameObject shooter;

    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }
    public void launch(float launchSpeed, Vector2 direction, GameObject shooter)
    {
        this.shooter = shooter;
        body.AddForce(launchSpeed * direction);
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        FSMRocketController player = collision.gameObject.GetComponent<FSMRocketController>();
        if (player != null)
        {

            player.changeHealth(dmg, shooter);
            Destroy(gameObject);
        }
        
    }
        
}
