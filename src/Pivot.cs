using UnityEngine;

public class Pivot : MonoBehaviour
{
    // Start is called before the first frame update
    private SpriteRenderer playerSprite;
    void Start()
    {
        // Uses the first object tagged Player.
        playerSprite = GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>();

        // Teleporter stores the current sprite in gameData before a scene change. When it is
        // unset, the sprite already on the player is kept.
        if (gameData.playerSprite != null) {
            playerSprite.sprite = gameData.playerSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
// If the game is paused, no updates are performed at all
        if (!manager.gameIsPaused) {
// Find the direction of the mouse position with respect to the pivot position of the player
            Vector3 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            direction.Normalize();
// Inverse trigonometric functions to calculate the angle to the mouse with respect to the pivot position
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
// Standard rotation to set the current weapon to face towards the mouse position
            transform.rotation = Quaternion.Euler(0, 0, angle);
            
            // Atan2 gives angles from -180 to 180. Beyond ±90 the mouse is left of the pivot, so
            // the player is mirrored. Example: a mouse straight left gives 180, which flips.
            if (angle > 90 || angle < -90) {
                playerSprite.flipX = true;
            } else {
                playerSprite.flipX = false;
            }
        }
    }
}
