/*
 * Points an on-screen arrow toward the closest active object tagged VirusSample while a mission is
 * unfinished. Each frame it picks the candidate nearest the shared player position and eases the
 * arrow's rotation toward it. Once the mission manager reports the mission complete, it hides the
 * arrow and disables itself, which also stops Update.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShowWay : MonoBehaviour
{
    [SerializeField] private GameObject nearestItem;

    public List<GameObject> _items = new List<GameObject>();
    public Transform image;
    public bool newNearest;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        image = GameObject.FindGameObjectWithTag("Arrow").GetComponent<Transform>();
        // Only samples active at Start are listed; ones hidden later are skipped each frame, not
        // removed.
        _items.AddRange(GameObject.FindGameObjectsWithTag("VirusSample"));
    }

    private void FindNearest()
    {
        if (SceneController.Instance._missionManager.ExapleMissionCompleted)
        {
            image.gameObject.SetActive(false);
            enabled = false;
            return;
        }

        GameObject target = GetClosestItem(_items, PlayerPosition.position);
        if (target == null)
        {
            return;
        }

        Vector3 targetPosition = target.transform.position;
        // The arrow's screen position is converted to world space so it can be compared with the
        // target; the vector runs from the target to the arrow.
        Vector3 direction = Camera.main.ScreenToWorldPoint(image.position) - targetPosition;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // Slerp by deltaTime times speed turns part of the way each frame, so a higher speed turns
        // the arrow faster.
        image.transform.rotation = Quaternion.Slerp(image.transform.rotation, Quaternion.Euler(0, 0, angle),
            Time.deltaTime * speed);
    }

    GameObject GetClosestItem(List<GameObject> items, Vector3 fromThis)
    {
        GameObject bestTarget = null;
        float closestDistanceSqr = Mathf.Infinity;

        for (int i = 0; i < items.Count; i++)
        {
            GameObject potentialTarget = items[i];
            // Collected or hidden samples are ignored; with none active the result is null and the
            // arrow keeps its rotation.
            if (!potentialTarget.activeInHierarchy)
            {
                continue;
            }

            Vector3 directionToTarget = potentialTarget.transform.position - fromThis;
            float dSqrToTarget = directionToTarget.sqrMagnitude;
            // The strict comparison keeps the earlier item when two are at equal distance.
            if (dSqrToTarget < closestDistanceSqr)
            {
                closestDistanceSqr = dSqrToTarget;
                bestTarget = potentialTarget;
            }
        }

        return bestTarget;
    }

    // Update is called once per frame
    void Update()
    {
        FindNearest();
    }
}
