/*
 * Throws the object go toward the player from this position: it resets go's velocity, turns its
 * gravity on and applies a single impulse.
 */
using UnityEngine;

public class abletothrow : MonoBehaviour
{

    public float speed, yoffset, torque;

    public GameObject go;
    public void Throw()
    {
        go.transform.position = transform.position;
        go.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // Normalizing makes the impulse size equal to speed whatever the distance to the player.
        Vector2 direction = (PlayerPosition.position - transform.position).normalized;

        go.GetComponent<Rigidbody2D>().gravityScale = 1;
        go.GetComponent<Rigidbody2D>().AddForce(direction * speed, ForceMode2D.Impulse); 
    }
}
