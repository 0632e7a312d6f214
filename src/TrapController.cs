/*
 * A one-shot trap. The first player contact plays a hit sound and schedules BlowUp after
 * time_to_broke seconds. BlowUp shows the effect, hides the block and grate, disables the collider
 * and plays a smash sound.
 */
using UnityEngine;

public class TrapController : MonoBehaviour
{
   public GameObject effect;
   public GameObject block;
   public GameObject Grate;
   public CapsuleCollider2D _collider;

    public bool worked=false;

    public float time_to_broke;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<MyPlayerController>() != null&&!worked)
        {
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.blockHit);
            Invoke("BlowUp", time_to_broke);
            // Nothing in this class clears the flag again, so later contacts do nothing.
            worked = true;
        }
    }

    public void BlowUp()
    {
        effect.SetActive(true);
        block.SetActive(false);
        Grate.SetActive(false);
        _collider.enabled = false;
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.blockSmash);
    }
}
