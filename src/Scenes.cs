using UnityEngine;
using UnityEngine.SceneManagement;


// Instance version of the scene loading functions, for use by buttons in a scene
public class Scenes : MonoBehaviour
{

    // Quits the game
    public void ExitGame() {
        // Instance copies of the ManageScenes calls so UI buttons can target them, using the same
        // build indices.
        Application.Quit();
    }
    // Brings up the next level
    public void NextLevel() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    // Loads the session screen
    public void BackToSoulspace() {
        SceneManager.LoadScene(1);
    }
}
