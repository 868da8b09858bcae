using System;
using UnityEngine;

// Prisms shoot projectiles depending upon their type. Beams have less stats than bullets to compensate for this
// Tiers and the roll percentages are the same as the Circuits!
public class Prism : ScriptableObject
{
    /// <summary>
    /// The default of 10 makes baseWeight 1, giving the same roll bands as Circuits.
    /// </summary>
    public float luck = 10;
    public Sprite appearance;
    public string name;
    public string description;
    public int tier;
    public string projectileType;
    public int projectileNumber;
    public float projectileSpeed;
    public float projectileLifespan;
    public float projectileSpread;

    private int abilityPoints;
    public void init() {
        // Base stats are restored first so a repeat init rerolls instead of stacking.
        projectileNumber = 1;
        projectileSpeed = 1;
        projectileLifespan = 0.5f;
        projectileSpread = 20;

        float baseWeight = 10f / luck;
        // d100 roll
        int roll = UnityEngine.Random.Range(1,101);

        // Prism sprites sit at indices 0-4 of Sprites/Items.
        Sprite[] all = Resources.LoadAll<UnityEngine.Sprite>("Sprites/Items");

        // Tier 2 Semicolon: 11% at luck 1 to 14% at luck 100
        if (roll >= 41 * Math.Pow(baseWeight, 0.9) && roll <= 60 * Math.Pow(baseWeight, 0.8)) {
            tier = 2;
            // Prisms get twice the Circuits and Core points for each tier: 60, 100, 160, 260 and
            // 420.
            abilityPoints = 100;
            appearance = all[1];
        // Tier 3 Colon: 5% at luck 1 to 7% at luck 100
        } else if (roll >= 61 * Math.Pow(baseWeight, 0.8) && roll <= 80 * Math.Pow(baseWeight, 0.6)) {
            tier = 3;
            abilityPoints = 160;
            appearance = all[2];
        // Tier 4 "!": 4% at luck 1 to 6% at luck 100
        } else if (roll >= 81 * Math.Pow(baseWeight, 0.6) && roll <= 95 * Math.Pow(baseWeight, 0.4)) {
            tier = 4;
            abilityPoints = 260;
            appearance = all[3];
        // Tier 5 "?": 2% at luck 1 to 3% at luck 100
        } else if (roll >= 96 * Math.Pow(baseWeight, 0.4) && roll <= 100) {
            tier = 5;
            abilityPoints = 420;
            appearance = all[4];
        } else {
        // Tier 1 Period: ~74% until luck is increased to lower this percentage chance
            tier = 1;
            abilityPoints = 60;
            appearance = all[0];
        }
        // Pick the projectile type from the available types
        string[] projectileTypes = {"bullets"};
        projectileType = projectileTypes[UnityEngine.Random.Range(0, projectileTypes.Length)];
        //Projectile type affects speed, spread, number of projectiles, and the lifespan of the projectiles
        if (projectileType == "beams") {
            // Example: tier 1 with 60 points gives RoundToInt(45) = 45 points to share over three
            // stats.
            int[] components = RandomlySplit(3, Mathf.RoundToInt(abilityPoints * 0.75f));
            projectileLifespan += components[0]/10f;
            projectileNumber += Mathf.RoundToInt(components[1]/10f);
            projectileSpread -= components[2]/10f;
            projectileSpeed = 0; 
        } else {
            // Example: 60 points split 10, 20, 25 and 5 give a lifespan of 1.5, 5 projectiles, a
            // speed of 26 and a spread of 17.5.
            int[] components = RandomlySplit(4, abilityPoints);
            projectileLifespan += components[0]/10f;
            // Mathf.RoundToInt rounds .5 to the nearest even number, so 12 points give 2 extra and
            // 15 points give 4.
            projectileNumber += Mathf.RoundToInt(components[1]/5f);
            projectileSpeed += components[2];
            // Spread has no floor here. More than 40 points in this part makes it negative.
            projectileSpread -= components[3]/2f;
        }

        name = "Default Prism";
        description = name + " is a tier " + tier + " component that shoots " + projectileNumber + " " + projectileType + " at a time. These " + projectileType + " travel at " + projectileSpeed + " units per second, last for " + projectileLifespan + " seconds, and have a spread of " + projectileSpread + " degrees.";
        Debug.Log(description);
    }

    // Generates random non-repeating numbers from 1 to pointsToDistribute within an array and takes the difference between them
    private int[] RandomlySplit(int numberOfStats, int pointsToDistribute)
{
        int[] array = new int[numberOfStats + 1];

        array[0] = 0;
        array[numberOfStats] = pointsToDistribute;
        // Each cut is distinct and strictly between 0 and the total, so no stat gets zero points.
        for (int i = 1; i < numberOfStats; i++)
        {
            int randomNumber = UnityEngine.Random.Range(1, pointsToDistribute);
            while (Array.Exists(array, element => element == randomNumber)) {
                randomNumber = UnityEngine.Random.Range(1, pointsToDistribute - 1);
            }
            array[i] = randomNumber;
        }

        Array.Sort(array);
        int[] output = new int[numberOfStats];
// Convert the entirely increasing list into a list where each entry corresponds to the difference between what the entry should be and how far it is along the list
        for (int j = 0; j < numberOfStats; j++) {
            // Example: {0, 10, 30, 55, 60} gives {10, 20, 25, 5}.
            output[j] = array[j + 1] - array[j];
        }
        return output;
    }
}
