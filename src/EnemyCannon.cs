/*
 * An enemy ship cannon fired on demand. Launch does nothing while cooldownTimer is positive.
 * Otherwise it spawns a ball beside the cannon, launches it sideways with a fixed force and
 * restarts the cooldown. The side comes from the sign of the local x position.
 */
using UnityEngine;

public class EnemyCannon : MonoBehaviour
{
    Rigidbody2D body;
    public bool isRight { get; set; }
    private float cooldownTimer;
    private Vector2 localPos;
    private Quaternion localRot;
    private SpriteRenderer sprite;
    public GameObject cannonBall;
    public float cooldown;

    public float atk;

    private void Start()
    {
        // A local x of exactly 0 counts as the left side.
        isRight = transform.localPosition.x > 0;
        body = GetComponent<Rigidbody2D>();
        cooldownTimer = 0;
        sprite = GetComponent<SpriteRenderer>();
        localPos = transform.localPosition;
        localRot = transform.localRotation;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so the cooldown counts in physics
    /// time.
    /// </summary>
    private void FixedUpdate()
    {
        transform.localPosition = localPos;
        transform.localRotation = localRot;
        cooldownTimer -= Time.deltaTime;
    }


    public void Launch()
    { 
        if(cooldownTimer > 0)
        {
            return;
        }
        GameObject cannonball = Instantiate(cannonBall, cannonSpawnLocation(), Quaternion.identity);
        cannonball.SetActive(true);
        CannonBall cb = cannonball.GetComponent<CannonBall>();
        if (isRight)
        {
            // Both sides use force 7000 along the cannon's right axis, negated on the left, and
            // pass the cannon's own position.
            cb.launch(transform.right * 7000, transform.position, atk);
        }
        else if (!isRight)
        {
            cb.launch(transform.right * -7000, transform.position, atk);
        }
        cooldownTimer = cooldown;
    }

    Vector2 cannonSpawnLocation()
    {
        if(isRight)
        {
            return transform.position - (transform.up * sprite.bounds.size.y /2) + (transform.right * .5f);
        }
        else if (!isRight)
        {
            return transform.position + (transform.up * sprite.bounds.size.y /2) - (transform.right * .5f);
        }

        return new Vector2(0, 0);
    }
}
