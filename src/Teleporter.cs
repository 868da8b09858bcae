using UnityEngine;

// Simple collider game object that teleports the player to the next/previous level based on a variable field
public class Teleporter : MonoBehaviour
{
    /// <summary>
    /// An offset in build order: positive moves forward, negative moves back.
    /// </summary>
    public int levelChange;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "Player") {
            ManageScenes.MoveXScenes(levelChange);
            // LoadScene only takes effect on the next frame, so this still runs and the sprite
            // carries over through gameData.
            gameData.playerSprite = collision.gameObject.GetComponent<SpriteRenderer>().sprite;
        }
    }
}
