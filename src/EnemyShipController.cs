/*
 * Holds an enemy ship's tuning values read by its animator states, along with its cannons and its
 * health. LaunchCannon fires every cannon on one side, each subject to its own cooldown.
 * changeHealth clamps health, picks a damage sprite and destroys the ship at zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyShipController : MonoBehaviour
{
    public float speed;
    public float turnspeed;
    public float searchDistance;
    public float proximityDistance;
    public float maxSpeed;
    public List<EnemyCannon> cannons;
    public GameObject RocketShip;
    public float marginOfError;
    public List<Sprite> SpriteList;
    public float MaxHealth;
    public float currentHealth { get; set; }
    SpriteRenderer sprite;

    void Start()
    {
        currentHealth = MaxHealth;
        sprite = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {

    }

    public void LaunchCannon(bool right)
    {
        foreach (EnemyCannon cannon in cannons)
        {
            if (cannon.isRight == right)
            {
                cannon.Launch();
            }
        }
    }

    void updateSprite()
    {
        sprite.sprite = SpriteList[System.Convert.ToInt32((MaxHealth - currentHealth) / 4)];
    }

    public void changeHealth(float num)
    {
        currentHealth = Mathf.Clamp(currentHealth + num, 0, MaxHealth);
        Debug.Log("Enemy " + System.Convert.ToInt32((MaxHealth - currentHealth) / 4).ToString());
        Debug.Log("Enemy hp " + currentHealth.ToString());
        // The sprite index is (MaxHealth - currentHealth) / 4 rounded to the nearest integer, with
        // ties to even. E.g. MaxHealth 20 and health 14 give 1.5 and index 2. SpriteList needs an
        // entry for every index up to MaxHealth / 4.
        sprite.sprite = SpriteList[System.Convert.ToInt32((MaxHealth - currentHealth) / 4)];
        if (currentHealth <= 0) Destroy(gameObject);
    }
}
