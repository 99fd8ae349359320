/*
 * A cannonball projectile: launch pushes it once with the cannon's force plus the world wind, and
 * Update destroys it once it strays beyond radiusOfExistence from shipTransform. Its first
 * collision with anything but another ball damages a ShipController or EnemyShipController by dmg
 * and fires the Hit animation trigger.
 */
using UnityEngine;

public class CannonBall : MonoBehaviour
{
    Rigidbody2D body;
    public GameObject hit { get; set; }
    Vector3 cannonPos;
    Animator animator;
    public float radiusOfExistence;
    GameObject launching;
    public Transform shipTransform;
    float dmg;

    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        
        if ((transform.position - shipTransform.position).magnitude > radiusOfExistence)
        {
            Debug.Log("Destroyed Cannonball");
            Destroy(gameObject);
        }
    }

    public float launch(Vector2 force, Vector2 cannon, float dmg)
    {
        // Force and wind are summed and applied in a single call, so wind shifts only the initial
        // push; the return value is always 1.
        body.AddForce(force + OceanicWorld.wind);
        cannonPos = cannon;
        this.dmg = dmg;
        return 1;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Balls hitting each other neither deal damage nor explode, and a ball that has hit
        // already does neither again.
        if(collision.gameObject.GetComponent<CannonBall>() != null || hit != null)
        {
            return;
        }
        hit = collision.gameObject;
        if(hit.GetComponent<ShipController>() != null)
        {
            hit.GetComponent<ShipController>().changeHealth(-dmg);
        }
        else if(hit.GetComponent<EnemyShipController>() != null)
        {
            hit.GetComponent<EnemyShipController>().changeHealth(-dmg);
        }
        animator.SetTrigger("Hit");
    }
}
