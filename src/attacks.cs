/*
 * Plain data record for one enemy attack. An attack state raises active, and the chase state
 * clears it when its cooldown runs out.
 */
using UnityEngine;


//Contains attack info and stuff
public class attacks
{
    public float atk;
    public float range;
    public float cooldown;
    public bool active;

    public string name;
    public attacks(float atk, float range, float cooldown, string name)
    {
        
         this.atk = atk;
        
        this.range = range;
        this.cooldown = cooldown;

        this.name = name;
    }
}
