using UnityEngine;

/// <summary>
/// A dead end that bullets wear down: each hit counts, and at the last one it breaks into debris and
/// is switched off.
/// </summary>
public class DeadEndController : MonoBehaviour
{
    public int hitCount;

    public void TakeDamage()
    {
        hitCount--;
        if (hitCount > 0)
        {
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.blockHit);
            return;
        }

        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.blockSmash);
        SceneController.Instance._blockPartsPool.getPoolItem().transform.position = transform.position;
        gameObject.SetActive(false);
    }
}
