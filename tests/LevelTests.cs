/*
 * Plays level scene 2 frame by frame and checks gameplay by its visible results. It covers weapon
 * stats copied from three parts, energy drain and refill, projectile hits and expiry, enemy health
 * bars and contact damage, a player death that saves a score, wave spawning, the timer, and
 * movement with the camera and enemies following. Each test loads the scene afresh and runs a
 * frame before inspecting objects, so the scene has had one update first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void WeaponTakesItsPartsStatsAndFiresASpreadThatDrainsEnergy()
    {
        Game.Load(2);
        Game.Run(1);
        Weapon weapon = Game.Find<Weapon>("Weapon");
        Slider energy = Game.Find<Slider>("Player UI/Energybar Slider");
        // After one frame, every weapon stat equals its source part's value. The energy bar starts
        // full at the core's capacity.
        Assert.Equal(weapon.circuit.fireRate, weapon.fireRate);
        Assert.Equal(weapon.circuit.power, weapon.damage);
        Assert.Equal(weapon.prism.projectileNumber, weapon.projectilesPerShot);
        Assert.Equal(weapon.prism.projectileSpeed, weapon.speed);
        Assert.Equal(weapon.prism.projectileLifespan, weapon.lifespan);
        Assert.Equal(weapon.core.rechargeRate, weapon.energyRechargeRate);
        Assert.Same(weapon.circuit.appearance, weapon.circuitObject.sprite);
        Assert.Same(weapon.prism.appearance, weapon.prismObject.sprite);
        Assert.Same(weapon.core.appearance, weapon.coreObject.sprite);
        Assert.Equal(weapon.core.capacity, energy.maxValue);
        Assert.Equal(weapon.core.capacity, energy.value);

        // Two projectiles always fit in the energy, half a second between shots, none flies off to hit an enemy
        weapon.projectilesPerShot = 2;
        weapon.speed = 0f;
        weapon.fireRate = 2f;
        weapon.lifespan = 10f;
        Input.Hold(new KeyCode[0], "Fire1");
        Engine.Frame();
        Projectile[] shot = Object.FindObjectsOfType<Projectile>();
        Assert.Equal(2, shot.Length);
        Assert.All(shot, p => Assert.Equal((weapon.damage, 10f), (p.damage, p.lifespan)));
        // Each projectile costs damage / 100 energy, so two cost 2 * damage / 100. The bar then
        // shows that amount plus one frame's recharge, capped at capacity, to three decimals.
        float drained = weapon.energyCapacity - 2 * weapon.damage / 100;
        Assert.Equal(System.Math.Min(weapon.energyCapacity, drained + weapon.energyRechargeRate * Time.deltaTime), energy.value, 3);

        // With recharge this high, only the fire rate limits shots. At 2 per second the second
        // spread must come 24 to 26 frames after the first, which fits 25 frames of 0.02 s. The
        // first spread is still alive because its speed is 0 and its lifespan is 10 s.
        weapon.energyRechargeRate = 1000f;
        for (int i = 0; i < 23; i++) Engine.Frame();
        Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Length);
        for (int i = 0; i < 3; i++) Engine.Frame();
        Assert.Equal(4, Object.FindObjectsOfType<Projectile>().Length);
    }

    [Fact]
    public void WeaponHoldsFireWhilePausedOrShortOfEnergyForTheSpreadAndRefillsOnlyToCapacity()
    {
        Game.Load(2);
        Game.Run(1);
        Weapon weapon = Game.Find<Weapon>("Weapon");
        Slider energy = Game.Find<Slider>("Player UI/Energybar Slider");
        weapon.projectilesPerShot = 1;
        // While frozen, holding fire creates no projectile.
        manager.FreezeGame();
        Input.Hold(new KeyCode[0], "Fire1");
        Engine.Frame();
        Assert.Empty(Object.FindObjectsOfType<Projectile>());

        manager.UnfreezeGame();
        // A spread costing far more than the stored energy is not fired at all, not even in part.
        weapon.projectilesPerShot = 100000;
        Engine.Frame();
        Assert.Empty(Object.FindObjectsOfType<Projectile>());

        weapon.projectilesPerShot = 1;
        Engine.Frame();
        Assert.Single(Object.FindObjectsOfType<Projectile>());
        // A recharge of 1000 per second would overshoot in one frame, but the bar lands exactly on
        // capacity, so the refill is capped.
        weapon.energyRechargeRate = 1000f;
        Game.Run(1);
        Assert.Equal(weapon.energyCapacity, energy.value);
    }

    [Fact]
    public void ProjectileHurtsALivingEnemyItHitsAndGoesOrGoesAfterItsLifespan()
    {
        Game.Load(2);
        Game.Run(1);
        GameObject prefab = Game.Find<Weapon>("Weapon").projectilePrefab;
        // Spawns a projectile from the weapon's own prefab with 12 damage and the given lifespan.
        Projectile Shot(float x, float y, float lifespan)
        {
            Projectile shot = Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity).GetComponent<Projectile>();
            shot.damage = 12f;
            shot.lifespan = lifespan;
            return shot;
        }
        combatManager enemy = Game.Enemy(5f, 5f);
        Shot(5f, 5f, 0.2f);
        Projectile miss = Shot(-5f, -5f, 0.2f);
        Game.Run(1);
        // The bar reads 18 after one 12-point hit, so the enemy started at 30. The projectile that
        // hit is gone, and the one at (-5, -5) remains.
        Assert.Equal(18f, Game.Child<Slider>(enemy, "Healthbar Canvas/Healthbar Slider").value);
        Assert.Equal(new[] { miss }, Object.FindObjectsOfType<Projectile>());

        // An enemy already dead in this frame lets the projectile pass
        Projectile late = Shot(5f, 5f, 1f);
        Engine.Frame(() => enemy.TakeDamage(18f));
        Game.Run(5);
        Assert.Equal(new[] { miss, late }, Object.FindObjectsOfType<Projectile>());
        // The miss has now lived 14 frames, past its 0.2 s (10 frames). The late projectile, with
        // 1 s, is still alive after 13 frames.
        Game.Run(7);
        Assert.Equal(new[] { late }, Object.FindObjectsOfType<Projectile>());
    }

    [Fact]
    public void EnemyShowsItsDamageGoesAtZeroAndHurtsThePlayerItTouchesEveryInterval()
    {
        Game.Load(2);
        Game.Run(1);
        combatManager enemy = Game.Enemy(5f, 5f);
        Game.Run(1);
        Slider bar = Game.Child<Slider>(enemy, "Healthbar Canvas/Healthbar Slider");
        // The health bar stays hidden until the first damage. Then 10 damage from 30 leaves 20.
        Assert.False(bar.gameObject.activeSelf);
        enemy.TakeDamage(10f);
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(20f, bar.value);
        // The next 20 brings health to exactly zero. One frame later the count is back to one, so
        // the zeroed enemy has gone.
        enemy.TakeDamage(20f);
        Game.Run(1);
        Assert.Equal(1, Game.Enemies);

        // The player's contact hurts the enemy once; the enemy hurts the player every second
        combatManager toucher = Game.Enemy(0.6f, 0f);
        Slider health = Game.Find<Slider>("Player UI/Healthbar Slider");
        // The toucher starts 0.6 units right of the origin. Within 3 frames each side has taken 10
        // damage once. Over 48 frames (0.96 s) the player takes no second hit, and by frame 58 it
        // has, leaving 80.
        Game.Run(3);
        Assert.Equal(20f, Game.Child<Slider>(toucher, "Healthbar Canvas/Healthbar Slider").value);
        Assert.Equal(90f, health.value);
        Game.Run(45);
        Assert.Equal(90f, health.value);
        Game.Run(10);
        Assert.Equal(80f, health.value);
    }

    [Fact]
    public void PlayerHealthFallsAndAtZeroTheRunIsSavedAndTheSoulspaceListsIt()
    {
        Game.Load(2);
        Game.Run(100);
        playerCombatManager player = Game.Find<playerCombatManager>("Player");
        // The player starts at 100. 40 damage leaves 60 and the level stays loaded; the remaining
        // 60 ends the run.
        player.TakeDamage(40f);
        Assert.Equal(60f, Game.Find<Slider>("Player UI/Healthbar Slider").value);
        Game.Run(1);
        Assert.Equal(2, Game.Scene);
        player.TakeDamage(60f);
        // Two frames let the score be saved and scene 1 load.
        Game.Run(2);
        Assert.Equal(1, Game.Scene);
        string[] rows = Game.Find<TextMeshProUGUI>("Scores").text.Split('\n');
        // The first row after the header records level 1 and a time of 2, matching the roughly 102
        // frames the run lasted, followed by today's date as day/month/year.
        Assert.Equal($"1\t\t2\t\t{System.DateTime.Now:dd/MM/yyyy}", rows[1]);
    }

    [Fact]
    public void TimerStartsWavesThatGrowWithTheTimeInTheLevelUntilStopped()
    {
        Game.Load(2);
        manager spawner = Game.Find<manager>("Manager");
        spawner.spawnRate = 1f;
        spawner.rateIncreaseInterval = 0.5f;
        Game.Run(1);
        // The first wave spawns on the first frame. The next 55 frames (1.1 s) add three enemies,
        // and once basic spawning stops, 100 frames add none.
        Assert.Equal(1, Game.Enemies);
        Game.Run(55);
        Assert.Equal(1 + 3, Game.Enemies);
        spawner.stopBasicSpawning();
        Game.Run(100);
        Assert.Equal(4, Game.Enemies);
    }

    [Fact]
    public void StopAllSpawningStopsTheWavesAndTheSpawnEnemiesScriptSpawnsAlike()
    {
        Game.Load(2);
        manager spawner = Game.Find<manager>("Manager");
        spawner.spawnRate = 1f;
        Game.Run(1);
        spawner.stopAllSpawning();
        spawnEnemies script = new GameObject("Spawner").AddComponent<spawnEnemies>();
        script.enemy = spawner.enemy;
        script.spawnRate = 1f;
        script.rateIncreaseInterval = 0.5f;
        script.spawnScaling = 1f;
        Game.Run(1);
        // With the manager's spawning stopped, the standalone spawnEnemies component given the
        // same rates reproduces its counts. It spawns one on the first frame and three over the
        // next 55.
        Assert.Equal(1 + 1, Game.Enemies);
        Game.Run(55);
        Assert.Equal(2 + 3, Game.Enemies);
    }

    [Fact]
    public void TimerShowsTheTimeSinceTheLevelLoaded()
    {
        Game.Load(2);
        Game.Run(50);
        // 50 frames give "1.00", so each frame advances time by 0.02 s and the timer shows two
        // decimals.
        Assert.Equal("1.00", Game.Find<TextMeshProUGUI>("Player UI/Timer").text);
    }

    [Fact]
    public void PlayerMovesWithTheKeysFacesTheMouseAndTheCameraAndEnemiesFollow()
    {
        Game.Load(2);
        Game.Run(1);
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        Vector3 start = player.position;
        Game.Run(10, KeyCode.D, KeyCode.W);
        Vector3 moved = player.position;
        Assert.True(moved.x > start.x && moved.y > start.y);
        Game.Run(30, KeyCode.A, KeyCode.S);
        Assert.True(player.position.x < moved.x && player.position.y < moved.y);
        Vector3 camera = Camera.main.transform.position;
        // The camera sits on the player's x and y at z = -1.
        Assert.Equal((player.position.x, player.position.y, -1f), (camera.x, camera.y, camera.z));

        SpriteRenderer look = player.GetComponent<SpriteRenderer>();
        // A pointer far to the left flips the sprite and turns Pivot to about 180 degrees. A
        // pointer to the right and above unflips it.
        Input.mousePosition = new Vector3(0f, 300f, 0f);
        Game.Run(1);
        Assert.True(look.flipX);
        Assert.InRange(player.Find("Pivot").eulerAngles.z, 170f, 190f);
        Input.mousePosition = new Vector3(800f, 400f, 0f);
        Game.Run(1);
        Assert.False(look.flipX);

        float x = player.position.x;
        // Enemies moving at speed 200 from four units either side both close in. Only the left one
        // is flipped, so each turns toward the player.
        combatManager right = Game.Enemy(x + 4f, player.position.y, 200f);
        combatManager left = Game.Enemy(x - 4f, player.position.y, 200f);
        Game.Run(20);
        Assert.True(right.transform.position.x < x + 4f && left.transform.position.x > x - 4f);
        Assert.False(right.GetComponent<SpriteRenderer>().flipX);
        Assert.True(left.GetComponent<SpriteRenderer>().flipX);
    }
}
