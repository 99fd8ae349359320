/*
 * Maps an enemy name to a newly built table of attack stats keyed by lowercase attack name. Each
 * call creates new attacks objects, so two enemies never share active flags, and an unknown name
 * yields an empty table.
 */
using System.Collections.Generic;
using UnityEngine;


//Builds the attack list for each kind of enemy
public static class EnemyAttackBank
{
    public static Dictionary<string, attacks> generateAttackDict(string name)
    {
        Dictionary<string, attacks> attackDict = new Dictionary<string, attacks>();
        if (name == "Punch Man")
        {
            attacks punch = new attacks(3f, 1.35f, .5f, "Punch");
            attackDict.Add("punch", punch);
        }
        else if (name == "Bow Man")
        {
            attacks punch = new attacks(2f, 1.35f, .75f, "Punch");
            attackDict.Add("punch", punch);
            attacks shot = new attacks(2f, 15f, 1f, "Shot");
            attackDict.Add("shot", shot);
        }

        return attackDict;
    }
}
