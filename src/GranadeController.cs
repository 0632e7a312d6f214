/*
 * A thrown grenade: every enable clears worked, moves it to LayerDeactive, and schedules BlowUp
 * after _blowTime and the move to LayerActive after _delayTime. The first damage detonates it at
 * once; ground collisions play an impact sound only while the shared effect source is silent.
 */
using UnityEngine;

public class GranadeController : BaseExplosives {

    public bool worked = false;
    public float _blowTime;
    public float _delayTime;

    public Collider2D _col;
    public int LayerActive;
    public int LayerDeactive;

    void OnEnable()
    {
        worked = false;
        gameObject.layer = LayerDeactive;
        Invoke("BlowUp" ,_blowTime);
        Invoke("ResetDelay", _delayTime);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.CompareTag("Ground") && !SoundManager.Instance.effectSource.isPlaying)
        {
            SoundManager.Instance.effectSource.PlayOneShot(ResourcesController._Instance.GranadeImpact, Random.Range(.3f , .7f));
        }
    }

    public override void TakeDamage(int damage ,Vector2 velocity, Vector2 pos)
    {
        if (!worked)
        {
            worked = true;
            BlowUp();
            // Clears both pending Invokes so the timed BlowUp does not fire a second time.
            CancelInvoke();
        }
    }
    void ResetDelay()
    {
        gameObject.layer = LayerActive;
    }

    public override void BlowUp()
    {
        worked = true;
        base.BlowUp();
    }
}
