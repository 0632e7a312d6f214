/*
 * A kill trigger: any MyCharacterController entering it takes 100 damage with zero velocity and
 * position, and when followPlayer is set the zone moves to the player's position plus offset after
 * each frame's updates.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {

    public bool followPlayer;
    public Vector3 offset;

    public void LateUpdate()
    {
        if(followPlayer == true)
        {
            Vector3 pos = PlayerPosition.position + offset;
            transform.position = pos;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
   
        MyCharacterController player = collision.GetComponent<MyCharacterController>();
        if (player != null)
        {
            player.TakeDamage(100, Vector2.zero, Vector2.zero);
        }
    }
}
