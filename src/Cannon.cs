/*
 * A player ship cannon that fires a CannonBall on a key press once its cooldown has run out. Start
 * sorts the cannon by its local x position into front (1), right (2) or left (3). Each frame
 * Update restores the captured local pose, counts down the cooldown and checks the key for that
 * slot. Launch spawns the ball at a point chosen per slot and gives it speed, ship position and
 * attack.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
    public GameObject cannonBall;
    bool isRight;
    bool isFront;
    int localCannonPos;
    Rigidbody2D body;
    float cooldownTimer;
    SpriteRenderer sprite;
    public Color baseColor;
    Vector2 localPos;
    Quaternion localRot;

    public float atk;
    public float launchSpeed;
    public float cooldown;

    void Start()
    {
        // Cannons within 0.05 of the ship's centre line count as front; e.g. x = 0.03 gives 1, x =
        // 0.8 gives 2 and x = -0.8 gives 3.
        if(Mathf.Abs(transform.localPosition.x) < .05)
        {
            localCannonPos = 1;
        }
        else
        {
            localCannonPos = (transform.localPosition.x > 0 ? 2 : 3);
        }
        isRight = transform.localPosition.x > 0;
        body = GetComponent<Rigidbody2D>();
        cooldownTimer = 0;
        sprite = GetComponent<SpriteRenderer>();
        localPos = transform.localPosition;
        localRot = transform.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Rewrites the pose captured in Start, which undoes any movement of the cannon relative to
        // its parent since then.
        transform.localPosition = localPos;
        transform.localRotation = localRot;
        cooldownTimer -= Time.deltaTime;
        // Each slot answers one key: Space fires the front cannon, Q the right one and E the left
        // one.
        if (Input.GetKeyDown(KeyCode.Space) && localCannonPos == 1 && cooldownTimer <= 0)
        {
            Launch(0);
        }

        else if (Input.GetKeyDown(KeyCode.E) && localCannonPos == 3 && cooldownTimer <= 0)
        {
            Launch(-1);
        }

        else if (Input.GetKeyDown(KeyCode.Q) && localCannonPos == 2 && cooldownTimer <= 0)
        {
            Launch(1);
        }

        
        // The sprite stays gray until the cooldown reaches zero.
        if(cooldownTimer > 0)
        {
            sprite.color = Color.gray;
        }
        else
        {
            sprite.color = baseColor;
        }
        
    }

    void Launch(float location)
    {
        GameObject cannonball = Instantiate(cannonBall, cannonSpawnLocation(), Quaternion.identity);
        cannonball.SetActive(true);
        CannonBall cb = cannonball.GetComponent<CannonBall>();
        // The front cannon (1) fires along its right axis as the right cannon does.
        if (localCannonPos == 1 || localCannonPos == 2)
        {
            cb.launch(transform.right * launchSpeed, transform.parent.position, atk);
        }
        else if (localCannonPos == 3)
        {
            cb.launch(transform.right * -launchSpeed, transform.parent.position, atk);
        }
        cooldownTimer = cooldown;
    }

    Vector2 cannonSpawnLocation()
    {
        // Front balls appear half a sprite width ahead along the right axis. Side balls appear
        // half a sprite height down (right cannon) or up (left cannon) and 0.5 units along right;
        // e.g. with a sprite 1 unit tall, the right cannon spawns 0.5 down and 0.5 right of its
        // centre.
        if (localCannonPos == 1)
        {
            return transform.position + (transform.right.normalized * sprite.bounds.size.x / 2);
        }
        else if (localCannonPos == 2)
        {
            return transform.position - (transform.up * sprite.bounds.size.y / 2) + (transform.right * .5f);
        }
        else if (localCannonPos == 3)
        {
            return transform.position + (transform.up * sprite.bounds.size.y / 2) - (transform.right * .5f);
        }

        return new Vector2(0, 0);
    }
}
