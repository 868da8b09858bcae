/*
 * From level load and every spawnRate seconds, spawns enemy copies just offscreen, more as level
 * time grows.
 */
using UnityEngine;

public class spawnEnemies : MonoBehaviour
{
    public GameObject enemy;
    public float spawnRate;
    public float rateIncreaseInterval;
    public float spawnScaling;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("SpawnEnemies", 0f, spawnRate);
    }

    void SpawnEnemies()
    {
        // E.g. 30 s, interval 10, scaling 1.5 gives 3^1.5≈5.2, ceiling 6; at time zero none spawn.
        int count = (int)Mathf.Ceil(Mathf.Pow(Time.timeSinceLevelLoad / rateIncreaseInterval, spawnScaling));
        Debug.Log(count);
        for (int i = 0; i < count; i++)
        {
            float randomAngle = Random.Range(0, 360);
            float randomRadius = Random.Range(1.1f, 1.3f);
            // A radius over 1.1 around viewport centre 0.5 puts each spawn outside the visible 0–1
            // viewport.
            float x = randomRadius * Mathf.Cos(randomAngle) + 0.5f;
            float y = randomRadius * Mathf.Sin(randomAngle) + 0.5f;
            Vector3 spawnPoint = Camera.main.ViewportToWorldPoint(new Vector3(x, y, 10));
            Instantiate(enemy, spawnPoint, Quaternion.identity);
        }
    }
}
