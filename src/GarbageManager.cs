using UnityEngine;

/// <summary>
/// Emits bursts of pooled debris around this object on a repeating timer.
/// </summary>
public class GarbageManager : MonoBehaviour
{
    public Vector2 pointToStart;
    public float radius;
    public int MinCount;
    public int MaxCount;
    public float timeToRepeat;


    public void Start()
    {
        StartGarbageWave();
    }

    public void StartGarbageWave()
    {
        // Random.Range is re-evaluated on every loop check, so the count is not a single draw
        // between MinCount and MaxCount-1.
        for (int i = 0; i < Random.Range(MinCount, MaxCount); i++)
        {
            pointToStart = transform.position;
            pointToStart += Random.insideUnitCircle * radius;
            var item = SceneController.Instance._garbagePool.getPoolItem();
            if (item != null)
            {
                item.transform.position = pointToStart;
            }
        }
        // Integer Random.Range(1, 2) always returns 1, so waves repeat every second.
        Invoke("StartGarbageWave", Random.Range(1,2));
    }
}
