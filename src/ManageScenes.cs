using UnityEngine;
using UnityEngine.SceneManagement;

// Used to load a level. Most button functionality in a level can be found here.
public class ManageScenes : MonoBehaviour
{
    // Should always be used in a build to enable a user to close the game
    public static void ExitGame() {
        Application.Quit();
    }
    // Brings up the next level in the list of scenes in File>Build Settings
    // This is hard-coded and not in a scalable method
    public static void NextLevel() {
        // There must be a scene after the current one in the build list.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    // LOADS THE SESSION SCREEN OR THE SOULSPACE!
    public static void BackToSoulspace() {
        // Build index 1 is the soulspace and index 0 is the main menu.
        SceneManager.LoadScene(1);
    }

// Loads the main menu of the game
    public static void BackToMainMenu() {
        SceneManager.LoadScene(0);
        // The time scale and pause flag are static and outlive scene loads, so a game left paused
        // would stay frozen.
        Time.timeScale = 1f;
        manager.gameIsPaused = false;
    }

    /// <summary>
    /// sceneNumber is an offset from the current build index and may be negative.
    /// </summary>
    public static void MoveXScenes(int sceneNumber) {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + sceneNumber);
    }
}
