using UnityEngine;

// The pause menu can only be loaded in with the escape key and does not pause anything other than the game's physics
public class PauseMenu : MonoBehaviour
{
    public GameObject menu;
    // Update is called once per frame
    void Update()
    {
// If escape is pressed and the inventory menu is closed, toggle the pause menu and freeze or unfreeze the game
        if (Input.GetKeyDown(KeyCode.Escape) && !manager.inventoryActive) {
            // inventoryActive stays true for a short delay after the inventory closes, so the Esc
            // that closed it does not also open this menu.
            if (manager.gameIsPaused == true) {
                Resume();
            } else {
                Pause();
            }
        }
    }

    /// <summary>
    /// Public so a resume button can call it as well as the Esc key.
    /// </summary>
    public void Resume() {
        menu.SetActive(false);
        manager.UnfreezeGame();
    }

    void Pause() {
        menu.SetActive(true);
        manager.FreezeGame();
    }
}
