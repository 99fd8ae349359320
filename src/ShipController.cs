/*
 * Drives the player's ship each physics step from keyboard input and the shared wind, and tracks
 * its health. Start reads OceanicWorld.wind, so OceanicWorld.Awake must already have set it.
 * movement turns the bow toward the wind with torque proportional to wind strength and pushes the
 * hull with the wind. Player turning and thrust are added only while Vertical is positive.
 * changeHealth clamps health, swaps the damage sprite and destroys the ship at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShipController : MonoBehaviour
{
    /// <summary>
    /// Cooldowns counted down by deltaTime every physics step; an ability is available while its
    /// timer is at or below zero.
    /// </summary>
    private float coupDeBurstTimer = 0f;
    private float CoupDeTurnTimer = 0f;

    public float speed = 0f;
    public float turnspeed = 0f;
    private Rigidbody2D body;
    private Vector2 wind;
    public float MaxHealth;
    public float currentHealth{get;set;}
    public List<Sprite> SpriteList;
    private SpriteRenderer sprite;
    private AudioSource sailingSFX;
    
    private void Start() {
        sailingSFX = GetComponent<AudioSource>();
        body = GetComponent<Rigidbody2D>();
        wind = new Vector2(UnityEngine.Random.Range(-500f,500f),UnityEngine.Random.Range(-500f,500f));
        coupDeBurstTimer = 0f;
        CoupDeTurnTimer = 0f;
        wind = OceanicWorld.wind;

        currentHealth = MaxHealth;
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {   
        movement();
    }
    private void movement(){
        coupDeBurstTimer -= Time.deltaTime;
        CoupDeTurnTimer -= Time.deltaTime;
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
       
        Vector3 cross = Vector3.Cross(wind, transform.up);
        
        // The cross product magnitude is zero when forward and wind are parallel or opposite, so
        // no weathervane torque is applied then.
        if(!Mathf.Approximately(cross.magnitude ,0f)){
            if(Vector2.SignedAngle(transform.up, wind)<0){
                // A negative signed angle means the wind lies clockwise of forward, and negative
                // (clockwise) torque turns the bow into it; a quarter of the wind's magnitude sets
                // the strength.
                body.AddTorque( -wind.magnitude/4 * Time.deltaTime);
                }
            else if(Vector2.SignedAngle(transform.up, wind)>0){
                body.AddTorque( wind.magnitude/4 * Time.deltaTime);
                }
        }
        body.AddForce(wind*2);
        if(vertical > 0){
            // Holding Space with the cooldown expired multiplies turning by 600 instead of 100;
            // the 5-second cooldown is set only inside this branch, on the step that GetKeyUp
            // reports Space released.
            if((Input.GetKey(KeyCode.Space) || Input.GetKeyUp(KeyCode.Space)) && CoupDeTurnTimer <= 0) {
                body.AddTorque(horizontal * -turnspeed*600 * Time.deltaTime);
                if(Input.GetKeyUp(KeyCode.Space)){
                    CoupDeTurnTimer = 5f;
                }
            } 
            else {
                body.AddTorque(horizontal * -turnspeed*100 * Time.deltaTime);
            }

            if(Input.GetKey(KeyCode.RightShift) && coupDeBurstTimer <= 0){
                // The burst is not scaled by deltaTime, e.g. 10000 times speed at full Vertical,
                // and then locks for 15 seconds.
                body.AddRelativeForce(new Vector2(0, vertical*10000*speed) );
                coupDeBurstTimer = 15f;
            } else {
                body.AddRelativeForce(new Vector2(0, vertical * speed*1000 * Time.deltaTime) );
            }
            if(!sailingSFX.isPlaying){
                sailingSFX.Play();
            }

        }
        // Reverse input only pushes backward when the ship is already at rest on both axes.
        if(vertical < 0 && Mathf.Approximately(0, body.velocity.x) && Mathf.Approximately(0, body.velocity.y) ){
            body.AddRelativeForce(new Vector2(0, vertical * 1000 ) );
        }
    }

    public void changeHealth(float num){
        currentHealth = Mathf.Clamp(currentHealth+num, 0, MaxHealth);
        Debug.Log("Rockets " + Convert.ToInt32((MaxHealth-currentHealth)/4));
        Debug.Log("Rocket HP " + currentHealth);
        // The sprite index grows by one per 4 points of lost health: MaxHealth 20 and
        // currentHealth 12 give (20-12)/4 = 2; Convert.ToInt32 rounds, so 6 lost points (1.5) also
        // give index 2.
        sprite.sprite = SpriteList[Convert.ToInt32((MaxHealth-currentHealth)/4)];
        if(currentHealth <= 0){
            Destroy(this.gameObject);
        }
    }
    
}
