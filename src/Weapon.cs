/*
 * Drives a player weapon that fires energy-limited volleys of projectiles. Start fetches the fire
 * point, the player's Rigidbody2D, the sprite renderers and the energy slider. It also creates and
 * initialises Core, Circuits and Prism instances, then calls UpdateStats. UpdateStats copies their
 * stats, derives spread and per-projectile cost, sets the sprites and fills the energy bar. Each
 * frame, Update fires through Shoot when the button is held, the cooldown has passed, the manager
 * is not paused and energy covers a full volley. It then recharges energy up to capacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon : MonoBehaviour
{
    // Temporary Stats
    public float fireRate;
    public float speed;
    public float damage;
    public float lifespan;
    public float spread;
    public int projectilesPerShot;
    public float energyCapacity;
    public float energyRechargeRate;

    // Stat Calculations
    float effectiveSpread;
    /// <summary>
    /// Drained by each projectile fired and refilled in Update up to energyCapacity.
    /// </summary>
    float currentEnergy;
    /// <summary>
    /// Set in UpdateStats as damage / 100, so damage 50 costs 0.5 per projectile and a 3-projectile
    /// volley needs 1.5 energy.
    /// </summary>
    float projectileCost;

    // Targets
    public Core core;
    public Circuits circuit;
    public Prism prism;

    // Elements
    Slider energybar;

    // Appearance
    public SpriteRenderer coreObject;
    public SpriteRenderer prismObject;
    public SpriteRenderer circuitObject;

    // Projectile Prefab
    public GameObject projectilePrefab;

    // Other
    Transform firePoint;
    Rigidbody2D player;
    /// <summary>
    /// Time.time before which firing is blocked; fireRate 4 gives a 0.25 s gap between volleys.
    /// </summary>
    float fireCooldown;

    void Start()
    {
        // Fetch FirePoint
        firePoint = transform.GetChild(0);

        // Fetch Player
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();

        // Instantiate Components
        core = ScriptableObject.CreateInstance<Core>();
        // The public component fields are replaced by fresh instances, and each init runs before
        // UpdateStats reads their stats.
        core.init();

        circuit = ScriptableObject.CreateInstance<Circuits>();
        circuit.init();

        prism = ScriptableObject.CreateInstance<Prism>();
        prism.init();

        // Expose Spriterenderers
        coreObject = transform.Find("WeaponSprites/Core").GetComponent<SpriteRenderer>();
        prismObject = transform.Find("WeaponSprites/Prism").GetComponent<SpriteRenderer>();
        circuitObject = transform.Find("WeaponSprites/Circuit").GetComponent<SpriteRenderer>();

        // Fetch Energybar
        energybar = GameObject.Find("Player UI/Energybar Slider").GetComponent<Slider>();     

        // Update Stats
        UpdateStats();
    }
    /// <summary>
    /// The whole volley's cost must be available before firing, so Shoot never stops partway
    /// through a volley.
    /// </summary>
    void Update()
    {
        // Check if can fire
        if (Input.GetButton("Fire1") && Time.time >= fireCooldown && !manager.gameIsPaused && currentEnergy >= projectilesPerShot * projectileCost)
        {
            // Fire
            Shoot();

            // Update Energybar
            energybar.value = currentEnergy;
        }

        // Check if can recharge energy
        if (currentEnergy < energyCapacity)
        {
            // Recharge Energy
            currentEnergy += energyRechargeRate * Time.deltaTime;

            // Clamp Energy
            if (currentEnergy > energyCapacity)
            {
                // For example, capacity 10 with energy 9.99 plus 0.04 of recharge reaches 10.03
                // and is cut back to 10.
                currentEnergy = energyCapacity;
            }

            // Update Energybar
            energybar.value = currentEnergy;
        }
    }

    /// <summary>
    /// Adds the player's velocity to each projectile so shots keep pace with a moving player.
    /// </summary>
    void Shoot()
    {
        // Get Player Velocity
        Vector3 adjustedVelocity = new Vector3(player.velocity.x, player.velocity.y, 0);

        // Set Cooldown
        fireCooldown = Time.time + (1 / fireRate);

        // Shoot all projectiles
        for (int i = 0; i < projectilesPerShot; i++)
        {
            // Instantiate Projectile
            Quaternion randomRotation = Quaternion.Euler(0, 0, firePoint.eulerAngles.z + Random.Range(-effectiveSpread / 2, effectiveSpread / 2));
            // Each projectile gets its own angle and speed: spread 20 gives an offset between -10
            // and 10 degrees, and speed 10 gives 9 to 11.
            float randomSpeed = speed * Random.Range(0.9f, 1.1f);
            GameObject projectile = Instantiate(projectilePrefab, firePoint.position, randomRotation);

            // Add Force
            projectile.GetComponent<Rigidbody2D>().velocity = (projectile.GetComponent<Transform>().up * randomSpeed) + adjustedVelocity;

            // Set Projectile Values
            projectile.GetComponent<Projectile>().damage = damage;
            // The prefab must carry Rigidbody2D and Projectile components, since both are read
            // here.
            projectile.GetComponent<Projectile>().lifespan = lifespan;

            // Remove Energy
            currentEnergy -= projectileCost;
        }
    }
    /// <summary>
    /// Needs the lookups from Start to have run first; it also refills energy, so calling it again
    /// restores a full bar.
    /// </summary>
    void UpdateStats()
    {
        // Use circuit-defined stats
        fireRate = circuit.fireRate;

        // Use prism-defined stats
        speed = prism.projectileSpeed;
        lifespan = prism.projectileLifespan;
        spread = prism.projectileSpread;
        projectilesPerShot = prism.projectileNumber;

        // Use core-defined stats
        energyCapacity = core.capacity;
        energyRechargeRate = core.rechargeRate;

        // Use stat-defined stats
        damage = circuit.power;

        // Calculate projectile drain
        projectileCost = damage / 100;

        // Update Spread
        if (spread >= 0)
        {
            effectiveSpread = spread;
        }
        else
        {
            // A negative spread becomes zero, so every projectile leaves along the fire point's
            // angle.
            effectiveSpread = 0;
        }

        // Update Appearance
        coreObject.sprite = core.appearance;
        prismObject.sprite = prism.appearance;
        circuitObject.sprite = circuit.appearance;

        // Update Energybar
        energybar.maxValue = energyCapacity;
        energybar.value = energyCapacity;
        currentEnergy = energyCapacity;
    }
}
