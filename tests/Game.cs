/*
 * Gives the tests one entry point. Load clears the static state that outlives a scene (time scale,
 * pause and inventory flags, the chosen player sprite, held keys, pointer position and the quit
 * flag) and then builds the requested scene. Run holds keys while stepping frames. The other
 * helpers find objects by hierarchy path, count and spawn enemies, and read sprite numbers.
 * Because this state is static and shared, the assembly attribute turns off parallel test runs.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the start's scenes, with a score folder of the tests' own, and runs frames of the stand-in
static class Game
{
    public static void Load(int index)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Time.timeScale = 1f;
        manager.gameIsPaused = false;
        manager.inventoryActive = false;
        gameData.playerSprite = null;
        // Releases any key an earlier test left held.
        Input.Hold(new KeyCode[0]);
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        Engine.quitRequested = false;
        Engine.BuildScene = SceneBuilder.Build;
        Engine.Load(index);
    }

    public static void Run(int frames, params KeyCode[] keys)
    {
        Input.Hold(keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    public static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    public static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

    public static int Enemies => Object.FindObjectsOfType<combatManager>().Length;

    // An enemy of the level's prefab, standing still unless given a speed
    public static combatManager Enemy(float x, float y, float speed = 0f)
    {
        GameObject enemy = Object.Instantiate(Find<manager>("Manager").enemy, new Vector3(x, y, 0f), Quaternion.identity);
        enemy.GetComponent<enemyMove>().speed = speed;
        return enemy.GetComponent<combatManager>();
    }

    public static T Child<T>(Component parent, string path) => parent.transform.Find(path).GetComponent<T>();

    /// <summary>
    /// Reads the sprite name's first two characters as a number, so a name starting "07" gives 7. A
    /// name shorter than two characters or not starting with digits throws.
    /// </summary>
    public static int Index(Sprite sprite) => int.Parse(sprite.name.Substring(0, 2));
}
