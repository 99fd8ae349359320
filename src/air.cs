/*
 * Air bubble that drifts with the shared wind once create has been called; before that,
 * FixedUpdate does nothing. It removes itself when it strays beyond the creation radius from the
 * followed transform, when timeActive runs out, or when it stops moving.
 */
using UnityEngine;

public class air : MonoBehaviour
{
    Rigidbody2D rb;
    Vector2 initialV;
    public float windForce;
    public float timeActive;
    Transform follower;
    float existanceRadius;
    bool created;
    private void Awake() {
        created = false;
        rb = GetComponent<Rigidbody2D>();
        initialV = rb.velocity;
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), GetComponent<BoxCollider2D>());
    }
    public void create(Transform follower, float creationRadius){
        created = true;
        rb.AddForce(OceanicWorld.wind );
        this.follower = follower;
        existanceRadius = creationRadius;
    }

    void FixedUpdate()
    {
        if(created){
            rb.AddForce(OceanicWorld.wind * windForce);
            timeActive -= Time.deltaTime;
            if((transform.position - follower.position).magnitude  > existanceRadius || timeActive <= 0 || Mathf.Approximately(rb.velocity.magnitude, 0)){
                // Decrementing airCount before Destroy frees a slot for OceanicWorld to spawn
                // another bubble.
                OceanicWorld.airCount--;
                created = false;
                Destroy(this.gameObject);
            }
        }
    }
}
