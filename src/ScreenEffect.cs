/*
 * Repeatedly reactivates lane objects from lanetList at spawnPos, one every delay seconds, for as
 * long as the object lives. A lane becomes available again only once something deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenEffect : MonoBehaviour
{

    public int laneCount;
    public GameObject lanePrefab;

    public List<GameObject> lanetList;

    public float delay;

    public Transform spawnPos;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("DoLaneEffect");
    }

   

    public GameObject getLane()
    {
        // First fit in list order. Returns null when the list is empty or every lane is active.
        for (int i = 0; i < lanetList.Count; i++)
        {
            if (!lanetList[i].activeInHierarchy)
            {
                lanetList[i].SetActive(true);
                return lanetList[i];
            }
        }

        return null;
    }

    IEnumerator DoLaneEffect()
    {
        // One lane spawns immediately, then one each delay; a tick with every lane active spawns
        // none.
        GameObject lane = getLane();
        if (lane != null) lane.transform.position = spawnPos.transform.position;
        while (true)
        {

            yield return new WaitForSeconds(delay);
            lane = getLane();
            if (lane != null) lane.transform.position = spawnPos.transform.position;
        }
    }
}
