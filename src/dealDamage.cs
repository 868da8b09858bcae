using UnityEngine;

// Simple rigidbody damager script to be attached to the playerCharacter
public class dealDamage : MonoBehaviour
{
    public float damage;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Enemy")
        {
            // Hits on every new contact with no cooldown, and the enemy needs a combatManager.
            collision.gameObject.GetComponent<combatManager>().TakeDamage(damage);
        }
    }
}
