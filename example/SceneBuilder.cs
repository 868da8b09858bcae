/*
 * Engine.Load calls Build for each build index it loads. Index 0 holds only the Menu object, while
 * every higher index adds a tagged player and a following camera. After that, index 1 gets the
 * Soulspace objects and each later index gets the combat level. Enemy and Projectile build
 * templates and pass them through Engine.MakePrefab, which takes them out of the scene so that
 * they only serve Instantiate. Fields are set here before the first frame, so each script's Start
 * already sees them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's part for the scenes, which are not in the project: builds the objects of each
// build index in code, with the scripts, names, tags and inspector values that the scripts expect
public static class SceneBuilder
{
    public static void Build(int index)
    {
        if (index >= 1)
        {
            GameObject player = Body("Player", 0f, 0f, "player", 5f);
            player.tag = "Player";
            player.AddComponent<playerMove>().moveSpeed = 1000f;
            GameObject camera = Add("Main Camera");
            // Camera.main finds the camera by this tag.
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -1f);
            camera.AddComponent<Camera>();
            camera.AddComponent<followPlayerCam>().Player = player;
            if (index == 1) BuildSoulspace(); else BuildLevel(player);
        }
        Add("Menu").AddComponent<Scenes>();
    }

    static void BuildSoulspace()
    {
        GameObject scores = Add("Scores");
        scores.AddComponent<TextMeshProUGUI>();
        scores.AddComponent<DisplayScores>();
        Body("Character", 3f, 0f, "character", 0f).AddComponent<changeCharacter>();
        // At (3, 4) the teleporter is 5 units from the player at the origin, well beyond the 0.5 +
        // 0.5 of their colliders' radii, so nothing touches at start.
        Teleporter(3f, 4f);
    }

    static void BuildLevel(GameObject player)
    {
        manager spawner = Add("Manager").AddComponent<manager>();
        spawner.enemy = Enemy();
        spawner.spawnRate = 2f;
        spawner.rateIncreaseInterval = 10f;
        spawner.spawnScaling = 1f;

        player.AddComponent<playerCombatManager>().maxHealthPoints = 100f;
        player.AddComponent<dealDamage>().damage = 10f;
        GameObject pivot = Add("Pivot", player);
        pivot.AddComponent<Pivot>();
        // The weapon's up points from the pivot toward the mouse
        GameObject weapon = Add("Weapon", pivot);
        weapon.transform.localPosition = new Vector3(0.6f, 0f, 0f);
        // Turned by -90 degrees, the weapon's up (0, 1) becomes (1, 0) in the pivot's frame, the
        // same direction as its 0.6 offset.
        weapon.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
        // This lies along the weapon's up, so with an unturned pivot the fire point sits 0.6 + 0.4
        // = 1 unit along the pivot's x.
        Add("FirePoint", weapon).transform.localPosition = new Vector3(0f, 0.4f, 0f);
        GameObject sprites = Add("WeaponSprites", weapon);
        foreach (string part in new[] { "Core", "Prism", "Circuit" }) Add(part, sprites).AddComponent<SpriteRenderer>();
        weapon.AddComponent<Weapon>().projectilePrefab = Projectile();

        GameObject ui = Add("Player UI");
        Add("Healthbar Slider", ui).AddComponent<Slider>();
        Add("Energybar Slider", ui).AddComponent<Slider>();
        GameObject timer = Add("Timer", ui);
        timer.AddComponent<TextMeshProUGUI>();
        timer.AddComponent<Timer>();

        GameObject inventory = Add("Inventory");
        inventory.AddComponent<InventoryMenu>();
        GameObject grid = Add("2x3", Add("Menu Holder", inventory));
        foreach (string slot in new[] { "Circuit", "Prism", "Core" })
        {
            GameObject holder = Add(slot, grid);
            holder.AddComponent<Image>();
            holder.AddComponent<MouseOverText>();
        }

        GameObject mouseManager = Add("MouseManager");
        // It is made with the constructor so that its transform is a RectTransform, which
        // AddComponent can't give; Add makes plain transforms.
        GameObject box = new GameObject("MouseBox", typeof(RectTransform));
        box.transform.parent = mouseManager.transform;
        ((RectTransform)box.transform).sizeDelta = new Vector2(160f, 60f);
        Add("MouseText", box).AddComponent<TextMeshProUGUI>();
        // While the box is inactive, its MouseText is hidden from FindObjectsOfType, so Screen
        // prints no line for it.
        box.SetActive(false);
        mouseManager.AddComponent<MouseBox>();

        GameObject pause = Add("PauseMenu");
        GameObject menu = Add("Paused", pause);
        menu.AddComponent<ManageScenes>();
        // Screen reads menu.activeSelf, so the level starts out reported as not paused.
        menu.SetActive(false);
        pause.AddComponent<PauseMenu>().menu = menu;

        Teleporter(12f, 0f);
    }

    static GameObject Enemy()
    {
        GameObject enemy = Body("Enemy", 0f, 0f, "enemy", 2f);
        enemy.tag = "Enemy";
        combatManager combat = enemy.AddComponent<combatManager>();
        combat.maxHealthPoints = 30f;
        combat.damage = 10f;
        combat.damageInterval = 1f;
        enemy.AddComponent<enemyMove>().speed = 200f;
        Add("Healthbar Slider", Add("Healthbar Canvas", enemy)).AddComponent<Slider>();
        // MakePrefab also takes out the enemy's healthbar children, so the template is neither
        // counted among enemies nor sent any message.
        return Engine.MakePrefab(enemy);
    }

    static GameObject Projectile()
    {
        GameObject projectile = Add("Projectile");
        projectile.AddComponent<Projectile>();
        projectile.AddComponent<Rigidbody2D>();
        Collider2D collider = projectile.AddComponent<Collider2D>();
        collider.radius = 0.2f;
        // A trigger sends only OnTriggerEnter2D. The projectile touches a 0.5 collider, such as an
        // enemy's, when their centres are closer than 0.2 + 0.5 = 0.7.
        collider.isTrigger = true;
        return Engine.MakePrefab(projectile);
    }

    static void Teleporter(float x, float y)
    {
        GameObject teleporter = Add("Teleporter");
        teleporter.transform.position = new Vector3(x, y, 0f);
        teleporter.AddComponent<Teleporter>().levelChange = 1;
        teleporter.AddComponent<Collider2D>().isTrigger = true;
    }

    // An object with a sprite and a collider, and a body when it has a drag
    static GameObject Body(string name, float x, float y, string sprite, float drag)
    {
        GameObject body = Add(name);
        body.transform.position = new Vector3(x, y, 0f);
        body.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        body.AddComponent<Collider2D>();
        if (drag > 0f) body.AddComponent<Rigidbody2D>().drag = drag;
        return body;
    }

    static GameObject Add(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        // The parent setter keeps world position, so a new child stays at the world origin rather
        // than at its parent's place. Callers set localPosition afterwards where the offset
        // matters.
        made.transform.parent = parent?.transform;
        return made;
    }
}
