using UnityEngine;

public class playerMove : MonoBehaviour
{
    public float moveSpeed;

    private Rigidbody2D player;
    // Start is called before the first frame update
    void Start()
    {
       player = GetComponent<Rigidbody2D>(); 
    }

    // Update is called once per frame
    void FixedUpdate()
    {
// Sets a basic constant acceleration in a give axis depending upon which direction is pressed. 
        // Move up
        if (Input.GetKey(KeyCode.W)) {
            // Each key adds its own force, so diagonals push about 1.41 times harder. Inside
            // FixedUpdate, Time.deltaTime returns the fixed step.
            player.AddForce(new Vector2(0f, moveSpeed * Time.deltaTime));
        }
        // Move down
        if (Input.GetKey(KeyCode.S)) {
            player.AddForce(new Vector2(0f, -moveSpeed * Time.deltaTime));
        }
        // Move left
        if (Input.GetKey(KeyCode.A)) {
            player.AddForce(new Vector2(-moveSpeed * Time.deltaTime, 0f));
        }
        // Move right
        if (Input.GetKey(KeyCode.D)) {
            player.AddForce(new Vector2(moveSpeed * Time.deltaTime, 0f));
        }
    }
}
