/*
 * On any collision, copies this object's sprite onto the colliding object's SpriteRenderer.
 */
using UnityEngine;

public class changeCharacter : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        collision.gameObject.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
    }
}
