/*
 * Spawns waves of pooled garbage at random points within radius of this object and repeats every
 * timeToRepeat seconds through Invoke.
 */
using UnityEngine;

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
        // The count is drawn once, between MinCount and MaxCount-1.
        int count = Random.Range(MinCount, MaxCount);
        for (int i = 0; i < count; i++)
        {
            // Reset from the object's position for each item, so random offsets do not add up
            // across items.
            pointToStart = transform.position;
            pointToStart += Random.insideUnitCircle * radius;
            var item = SceneController.Instance._garbagePool.getPoolItem();
            // A null pool item is skipped, so a wave can place fewer pieces than count.
            if (item != null)
            {
                item.transform.position = pointToStart;
            }
        }
        Invoke("StartGarbageWave", timeToRepeat);
    }
}
