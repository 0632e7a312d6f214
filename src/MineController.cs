/*
 * A mine that explodes once, when a MyPlayerController enters its trigger or when it takes damage
 * of any amount; worked then blocks every later trigger or hit, and nothing here resets it.
 */
using UnityEngine;

public class MineController : BaseExplosives {

    public bool worked;

    void OnTriggerEnter2D(Collider2D collision)
    {
        MyPlayerController player = collision.GetComponent<MyPlayerController>();
        if (player != null)
        {
            if (worked == false)
            {
                worked = true;
                BlowUp();
            }
        }
    }

    public override void TakeDamage(int damage,Vector2 velocity,Vector2 pos)
    {
        if (worked == false)
        {
            worked = true;
            BlowUp();
        }
    }
}
