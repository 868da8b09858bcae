using System;
using UnityEngine;

/// <summary>
/// Uses the same roll bands and ability points as Circuits, with sprites 5-9.
/// </summary>
public class Core : ScriptableObject
{
    public float luck = 10;
    public Sprite appearance;
    public string name;
    public string description;
    public int tier;
    public float capacity;
    public float rechargeRate;

    private int abilityPoints;
    public void init() {
        // Default core off a basic power source
        capacity = 25;
        // The base values are restored first so a second init call does not add onto the previous
        // roll.
        rechargeRate = 2.5f;

        float baseWeight = 10f / luck;
        // d100 roll
        int roll = UnityEngine.Random.Range(1,101);

        Sprite[] all = Resources.LoadAll<UnityEngine.Sprite>("Sprites/Items");

        // Tier 2 Grid Core
        if (roll >= 41 * Math.Pow(baseWeight, 0.9) && roll <= 60 * Math.Pow(baseWeight, 0.8)) {
            tier = 2;
            abilityPoints = 50;
            appearance = all[6];
        // Tier 3 Lattice Core
        } else if (roll >= 61 * Math.Pow(baseWeight, 0.8) && roll <= 80 * Math.Pow(baseWeight, 0.6)) {
            tier = 3;
            abilityPoints = 80;
            appearance = all[7];
        // Tier 4 Matrix Core
        } else if (roll >= 81 * Math.Pow(baseWeight, 0.6) && roll <= 95 * Math.Pow(baseWeight, 0.4)) {
            tier = 4;
            abilityPoints = 130;
            appearance = all[8];
        // Tier 5 String Array Core
        } else if (roll >= 96 * Math.Pow(baseWeight, 0.4) && roll <= 100) {
            tier = 5;
            abilityPoints = 210;
            appearance = all[9];
        } else {
        // Tier 1 Point Source Core
            tier = 1;
            abilityPoints = 30;
            appearance = all[5];
        }

        // Example: tier 2 has 50 points, split 20 and 30. Capacity becomes 25 + 40 = 65 and
        // rechargeRate becomes 2.5 + 30/1.5 = 22.5.
        int[] components = RandomlySplit(2, abilityPoints);
        capacity += components[0] * 2;
        rechargeRate += components[1]/1.5f;

        name = "Default Core";
        description = name + " is a tier " + tier + " component with stats of " + capacity + " energy and a recharge rate of " + rechargeRate + " per second.";
        Debug.Log(description);
    }

    // Generates random non-repeating numbers from 1 to n within an array and takes the difference between them
    // Additionally generates an array of a given size where all entities sum to n
    private int[] RandomlySplit(int numberOfStats, int pointsToDistribute)
{
        // Index 0 and the last index are fixed at 0 and the total, so the parts produced below
        // always sum to pointsToDistribute.
        int[] array = new int[numberOfStats + 1];

        array[0] = 0;
        array[numberOfStats] = pointsToDistribute;
        // Generate an array of random numbers
        for (int i = 1; i < numberOfStats; i++)
        {
            int randomNumber = UnityEngine.Random.Range(1, pointsToDistribute);
            while (Array.Exists(array, element => element == randomNumber)) {
                randomNumber = UnityEngine.Random.Range(1, pointsToDistribute - 1);
            }
            array[i] = randomNumber;
        }
        // Sort in ascending order
        Array.Sort(array);

        // This relies on the sort above. Unsorted cut points would give negative differences.
        int[] output = new int[numberOfStats];
        // Take the difference between the numbers: Example: {0, 1, 4, 5, 10} -> {1, 3, 1, 5}
        for (int j = 0; j < numberOfStats; j++) {
            output[j] = array[j + 1] - array[j];
        }
        return output;
    }
}
