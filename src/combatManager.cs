using UnityEngine;
using UnityEngine.UI;

public class combatManager : MonoBehaviour
{
    public float maxHealthPoints;
    public float damage;
    public float damageInterval;

    private Slider healthbar;
    private float currentHealthPoints;
    // Start is called before the first frame update
    private float hitCooldown;
    void Start()
    {
        currentHealthPoints = maxHealthPoints;
        healthbar = transform.Find("Healthbar Canvas/Healthbar Slider").GetComponent<Slider>();
        healthbar.maxValue = maxHealthPoints;
        healthbar.value = maxHealthPoints;
        // The health bar stays hidden until the first hit.
        healthbar.gameObject.SetActive(false);
        hitCooldown = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (hitCooldown > 0) {
            // Counts in scaled time and may dip just below zero, which the <= 0 test accepts.
            hitCooldown -= Time.deltaTime;
        }
        
    }
    // Enemy takes damage and is destoryed upon its healthpoints dropping to 0 or less.
    public void TakeDamage(float damage) {
        healthbar.gameObject.SetActive(true);
        currentHealthPoints -= damage;
        healthbar.value = currentHealthPoints;
        if (currentHealthPoints <= 0f) {
            // Destruction happens at the end of the frame. IsAlive lets other hits in the same
            // frame see the death first.
            Object.Destroy(gameObject);
        }
    }
    //Does the enemy have over 0 healthpoints remaining
    public bool IsAlive() {
        if (currentHealthPoints <= 0) {
            return false;
        }
        return true;
    }
    // The enemy can deal damage to the rotating pivot
    private void OnCollisionStay2D(Collision2D collision)
    {
        // While the enemy keeps touching the player, damage lands at most once per damageInterval.
        // Example: 0.5 gives two hits a second.
        if (collision.collider.tag == "Player" && hitCooldown <= 0)
        {
            collision.gameObject.GetComponent<playerCombatManager>().TakeDamage(damage);
            hitCooldown = damageInterval;
        }
    }
}
