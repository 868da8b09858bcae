/*
 * Builds 300 circuits, cores and prisms through init. For each one it checks that the sprite
 * number follows the tier and that the stats spend exactly that tier's ability points, recovered
 * by inverting each stat's formula.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
    [Fact]
    public void EachPartTakesItsTiersSpriteAndSplitsThatTiersAbilityPoints()
    {
        // Points per tier, tier 1 first. Cores are checked against the circuit table.
        int[] circuitPoints = { 30, 50, 80, 130, 210 }, prismPoints = { 60, 100, 160, 260, 420 };
        for (int roll = 0; roll < 300; roll++)
        {
            Circuits circuit = ScriptableObject.CreateInstance<Circuits>();
            circuit.init();
            Assert.Equal(9 + circuit.tier, Game.Index(circuit.appearance));
            // Power is 1 + 5 per point. For example, tier 2 with power 76 gives 15 damage points,
            // leaving 35 for rate, so fireRate = 1 + 35 / 5 = 8.
            int damagePoints = (int)(circuit.power - 1) / 5, ratePoints = circuitPoints[circuit.tier - 1] - damagePoints;
            Assert.True(damagePoints >= 1 && ratePoints >= 1);
            Assert.Equal(1 + ratePoints / 5f, circuit.fireRate, 3);

            Core core = ScriptableObject.CreateInstance<Core>();
            core.init();
            Assert.Equal(4 + core.tier, Game.Index(core.appearance));
            // Capacity is 25 + 2 per point, and recharge is 2.5 + points / 1.5. Each side gets at
            // least one point.
            int capacityPoints = (int)(core.capacity - 25) / 2, rechargePoints = circuitPoints[core.tier - 1] - capacityPoints;
            Assert.True(capacityPoints >= 1 && rechargePoints >= 1);
            Assert.Equal(2.5f + rechargePoints / 1.5f, core.rechargeRate, 3);

            // Only the number of projectiles is rounded, to within 2 of its points
            Prism prism = ScriptableObject.CreateInstance<Prism>();
            prism.init();
            Assert.Equal(prism.tier - 1, Game.Index(prism.appearance));
            // Speed costs one point per unit above 1, lifespan one per 0.1 s above 0.5, and each
            // extra projectile 5. Every 0.5 degree of spread below 20 costs one point.
            int counted = Mathf.RoundToInt((prism.projectileLifespan - 0.5f) * 10) + (prism.projectileNumber - 1) * 5 + Mathf.RoundToInt((20 - prism.projectileSpread) * 2);
            Assert.InRange(prismPoints[prism.tier - 1] - (prism.projectileSpeed - 1) - counted, -2, 2);
        }
    }
}
