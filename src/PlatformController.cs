/*
 * One-way platform. When the player enters the trigger, the solid collider is turned on only if
 * the player is above the platform. It is turned off again when the player leaves the trigger.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour
{
    private Rigidbody2D rigid;
    public Collider2D col;

    // Use this for initialization
    void Start()
    {
        col.enabled = true;
        rigid = GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<MyPlayerController>())
        {
            // This uses the shared player position, not the entering collider. At equal height the
            // normalized y is 0, so the platform stays passable.
            Vector3 dir = (PlayerPosition.position - gameObject.transform.position).normalized;

            if(dir.y > 0)
            {
                col.enabled = true;
            }
            else
            {
                col.enabled = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<MyPlayerController>())
        {
          col.enabled = false;
          }
    }
}
