using UnityEngine;

// Population of a projectile structure that is then used by the Weapon to create instances of it based upon the prism's properties
public class Projectile : MonoBehaviour
{
    public float damage;
    public float lifespan;
    public Sprite appearance;
    // Start is called before the first frame update
    void Start()
    {
        // lifespan must be set before Start runs, which means right after Instantiate. The delay
        // counts scaled time, so it pauses while the game is frozen.
        Destroy(gameObject, lifespan);
    }

    // Simple function to detect dealing damage to an enemy that has hit the projectile
    // Note, projectiles can penetrate the enemy if they trigger this event multiple frames after registering initial contact
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy") {
            // Destroy is deferred to the end of the frame, so this check keeps a projectile from
            // being spent on an enemy already at zero health.
            if (collision.gameObject.GetComponent<combatManager>().IsAlive() == true) {
                    collision.gameObject.GetComponent<combatManager>().TakeDamage(damage);
                    // Removed on the first live hit, so one projectile damages one enemy.
                    Destroy(gameObject);
            }
        }
    }
}
