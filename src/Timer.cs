using UnityEngine;
using TMPro;

// A module to show the time the player has survived since the level has been loaded
// This is connected to the spawning of additional enemies as time passes over a given multple
public class Timer : MonoBehaviour
{
    TextMeshProUGUI m_TextMeshProUGUI;
    private manager manager;

    // Start is called before the first frame update
    void Start()
    {
        m_TextMeshProUGUI = GetComponent<TextMeshProUGUI>();
        manager = GameObject.Find("Manager").GetComponent<manager>();
        // Enemy spawning starts only from here, so a scene without this Timer gets no spawns from
        // manager.
        manager.StartEnemySpawns();
    }

    // Update is called once per frame
    void Update()
    {
// Slice the time to 2 decimals and write it to the display
        m_TextMeshProUGUI.text = Time.timeSinceLevelLoad.ToString("n2");
    }
}
