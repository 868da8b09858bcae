using UnityEngine;

public class enemyMove : MonoBehaviour
{
    public float speed;

    private Transform position;
    private Rigidbody2D movement;
    private SpriteRenderer renderer;

    private Transform player;



    // Start is called before the first frame update
    void Start()
    {
        movement = GetComponent<Rigidbody2D>();
        position = GetComponent<Transform>();
        renderer = GetComponent<SpriteRenderer>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Scaling by 1/distance normalises the offset, so the push is speed * deltaTime at any
        // range. Example: an offset of (3, 4) becomes (0.6, 0.8).
        movement.AddForce((player.position - position.position) * (1 / Vector2.Distance(player.position, position.position)) * speed * Time.deltaTime);
        // Mirrors the sprite depending upon where the player location is in relation to the enemy's x position
        if (position.position.x > player.position.x)
        {
            // flipX is true whenever the player is level with or to the right of the enemy.
            renderer.flipX = false;
        } else
        {
            renderer.flipX = true;
        }
    }
}
