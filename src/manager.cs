using UnityEngine;

public class manager : MonoBehaviour
{
    public GameObject enemy;
    public float spawnRate;
    public float rateIncreaseInterval;
    public float spawnScaling;
    /// <summary>
    /// These static flags are shared by PauseMenu, InventoryMenu and Pivot and persist across scene
    /// loads, which is why BackToMainMenu clears gameIsPaused.
    /// </summary>
    public static bool gameIsPaused;
    public static bool inventoryActive;

// Used when the inventory and pause menu are activated, freezes all physics
    public static void FreezeGame() // Made static so it can be accessed by other scripts without an instance of manager
    {
        // A time scale of 0 stops FixedUpdate as well as scaled timers, including Invoke and
        // InvokeRepeating.
        Time.timeScale = 0f;
        gameIsPaused = true;
    }

    // Used when the inventory and pause menu are both deactivated, returns all physics
    public static void UnfreezeGame()
    {
        Time.timeScale = 1;
        gameIsPaused = false;
    }
    // Call this function inside the Timer script
    public void StartEnemySpawns() {
        // The first wave runs immediately, then repeats every spawnRate seconds of scaled time.
        InvokeRepeating("SpawnEnemies", 0f, spawnRate);
    }
    // Spawns a variable number of enemies at spawn points around the player that scale with time since the level was loaded.
    void SpawnEnemies()
    {
// Number of enemies spawned scales with the time spent in the level
        int count = (int)Mathf.Ceil(Mathf.Pow(Time.timeSinceLevelLoad / rateIncreaseInterval, spawnScaling));
        Debug.Log("Enemies Spawned: " + count);

        // Example: with an interval of 10 and scaling of 2, 30 s gives 3^2 = 9 enemies. At 0 s the
        // count is 0, so the first call spawns none.
        for (int i = 0; i < count; i++)
        {
// Polar coordinates converted to cartesian coordinates to sample positions a random distance away from the player position.
            float randomAngle = Random.Range(0, 360);
            // A viewport radius of at least 1.1 from the centre (0.5, 0.5) is beyond the corner
            // distance of about 0.71, so spawns always start off-screen.
            float randomRadius = Random.Range(1.1f, 1.3f);
            float x = randomRadius * Mathf.Cos(randomAngle) + 0.5f;
            float y = randomRadius * Mathf.Sin(randomAngle) + 0.5f;
            // The z given here is a distance from the camera, not a world z.
            Vector3 spawnPoint = Camera.main.ViewportToWorldPoint(new Vector3(x, y, 10));
// Object enemy is instantiated into the game as a GameObject type at a location around the player position with no predetermined rotation
            Instantiate(enemy, spawnPoint, Quaternion.identity);
        }
    }
// Stop generating any enemies
    public void stopAllSpawning() {
        // Without an argument this cancels every pending Invoke on this component.
        CancelInvoke();
    }
// Stops generating basic enemies
    public void stopBasicSpawning() {
        CancelInvoke("SpawnEnemies");
    }
}
