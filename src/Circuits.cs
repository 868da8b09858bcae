using System;
using UnityEngine;

// The circuit component of a weapon affects the fire rate and the damage of the projectiles.
// The tiers are inspired by card games and polygons
// Circuits store these properties for future use and are stored within Weapon

// Circuits are stored as ScriptableObjects
public class Circuits : ScriptableObject
{
    /// <summary>
    /// With luck at 10, baseWeight is exactly 1, so every threshold keeps its base value: tier 1 on
    /// rolls 1-40, tier 2 on 41-60, tier 3 on 61-80, tier 4 on 81-95 and tier 5 on 96-100.
    /// </summary>
    public float luck = 10;
    // Circuits are named after geometrical shapes, Triangle being the base. Additional information is also stored within the circuit
    public Sprite appearance;
    public string name;
    public string description;
    public int tier;
    public float fireRate;
    public float power;

    // Each tier is chosen based upon the luck and a random number that is generated replacing the "Component Generator" stated in the game paper
    private int abilityPoints;
    /// <summary>
    /// Must be called after the asset is created, because all stats, tier and appearance are only
    /// set here.
    /// </summary>
    public void init() {
        // Default stats
        fireRate = 1;
        // Both stats are reset before the split is added, so calling init again rerolls the
        // circuit instead of stacking bonuses.
        power = 1;

        // Higher luck lowers the roll threshold for every tier
        float baseWeight = 10f / luck;
        // d100 roll
        int roll = UnityEngine.Random.Range(1,101);
        // Load the sprites to get an appearance associated with a tier
        Sprite[] all = Resources.LoadAll<UnityEngine.Sprite>("Sprites/Items");

        // Root functions to make it harder for a player to get to the next level. A plot of them all shows that every tier above one grows exponentially unlikely to be generated based upon the luck
        // Tier 2 Triangle Circuit: 11% at luck 1 to 14% at luck 100
        if (roll >= 41 * Math.Pow(baseWeight, 0.9) && roll <= 60 * Math.Pow(baseWeight, 0.8)) {
            // The bands are tested from tier 2 upward, and a roll that matches none of them falls
            // through to tier 1.
            tier = 2;
            abilityPoints = 50;
            // Sprites are picked by fixed index from Sprites/Items: 10-14 here, 5-9 for Core and
            // 0-4 for Prism. The folder must therefore load at least 15 sprites in that order.
            appearance = all[11];
        // Tier 3 Quadrilateral: 5% at luck 1 to 7% at luck 100
        } else if (roll >= 61 * Math.Pow(baseWeight, 0.8) && roll <= 80 * Math.Pow(baseWeight, 0.6)) {
            tier = 3;
            abilityPoints = 80;
            appearance = all[12];
        // Tier 4 Pentagon: 4% at luck 1 to 6% at luck 100
        } else if (roll >= 81 * Math.Pow(baseWeight, 0.6) && roll <= 95 * Math.Pow(baseWeight, 0.4)) {
            tier = 4;
            abilityPoints = 130;
            appearance = all[13];
        // Tier 5 Hexagon: 2% at luck 1 to 3% at luck 100
        } else if (roll >= 96 * Math.Pow(baseWeight, 0.4) && roll <= 100) {
            tier = 5;
            abilityPoints = 210;
            appearance = all[14];
        } else {
        // Tier 1 Triangle: ~74% until luck is increased to lower this percentage chance
            tier = 1;
            abilityPoints = 30;
            appearance = all[10];
        }

        // Splits the ability points into 2 stats that sum to the ability points
        int[] components = RandomlySplit(2, abilityPoints);
        // Example: tier 1 has 30 points, which might split as 12 and 18. That gives a fireRate of
        // 1 + 12/5 = 3.4 and a power of 1 + 18*5 = 91. The 5f keeps the division from truncating.
        fireRate += components[0]/5f;
        power += components[1]*5;

        name = "Default circuit";
        description = name + " is a tier " + tier + " component with stats of " + fireRate + " shots per second and with a damage rating of " + power + ".";
        Debug.Log(description);
    }

    // Generates random non-repeating numbers from 1 to pointsToDistribute within an array and takes the difference between them
    private int[] RandomlySplit(int numberOfStats, int pointsToDistribute)
{
        // The array holds cut points: 0 at the start, the total at the end, and random cuts in
        // between.
        int[] array = new int[numberOfStats + 1];

        array[0] = 0;
        array[numberOfStats] = pointsToDistribute;
        // Generate the random values
        for (int i = 1; i < numberOfStats; i++)
        {
            // Each cut is drawn from 1 to pointsToDistribute - 1 and must differ from every value
            // already stored, so every part is at least 1.
            int randomNumber = UnityEngine.Random.Range(1, pointsToDistribute);
            while (Array.Exists(array, element => element == randomNumber)) {
                randomNumber = UnityEngine.Random.Range(1, pointsToDistribute - 1);
            }
            array[i] = randomNumber;
        }
        // Sort the points in ascending order to get the difference
        Array.Sort(array);
        // Split the values accordingly
        int[] output = new int[numberOfStats];

        // Convert the array of increasing numbers into the difference between the free element and the previous element
        for (int j = 0; j < numberOfStats; j++) {
            // After sorting, consecutive differences always add up to the total. Example: {0, 12,
            // 30} gives {12, 18}.
            output[j] = array[j + 1] - array[j];
        }
        return output;
    }
}
