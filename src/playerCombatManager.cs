using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playerCombatManager : MonoBehaviour
{
    public float maxHealthPoints;
    public float damage;
    private Slider healthbar;
    private float currentHealthPoints;
    // Start is called before the first frame update
    void Start()
    {
        currentHealthPoints = maxHealthPoints;
        // Needs an object at "Player UI/Healthbar Slider" in the scene.
        healthbar = GameObject.Find("Player UI/Healthbar Slider").GetComponent<Slider>();
        healthbar.maxValue = maxHealthPoints;
        healthbar.value = maxHealthPoints;
    }

    public void TakeDamage(float damage) {
        currentHealthPoints -= damage;
        healthbar.value = currentHealthPoints;
        // The score is saved before the scene load. Level is the build index minus 1, so build
        // index 2 is recorded as level 1.
        if (currentHealthPoints <= 0f) {
// Saves the score of the run based on where the player died and how long they were alive
            Scores.SaveScore(Time.timeSinceLevelLoad, SceneManager.GetActiveScene().buildIndex - 1);
            SceneManager.LoadScene(1);
        }     
    }
}
