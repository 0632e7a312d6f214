using UnityEngine;

/// <summary>
/// A pooled blood or explosion effect: it hides itself timeToHide seconds after it is shown and goes
/// back to the PoolObject it came from, which is its parent.
/// </summary>
public class BloodController : MonoBehaviour
{
    public float timeToHide;

    void OnEnable()
    {
        Invoke("Hide", timeToHide);
    }

    void Hide()
    {
        GetComponentInParent<PoolObject>().TakeBack(gameObject);
    }
}
