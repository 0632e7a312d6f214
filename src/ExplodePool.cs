/*
 * Start builds two pools of itemCount inactive copies, one per prefab; getItem(1) or getItem(2)
 * activates and returns the first inactive copy of that pool, and deactivating a copy frees it.
 */
using UnityEngine;

public class ExplodePool : MonoBehaviour {
    public int itemCount;
    public GameObject itemPrefab_1;
    public GameObject[] itemList_1;

    public GameObject itemPrefab_2;
    public GameObject[] itemList_2;

    // Use this for initialization
    void Start()
    {
        itemList_1 = new GameObject[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            GameObject myTmp = Instantiate(itemPrefab_1);
            myTmp.SetActive(false);
            itemList_1[i] = myTmp;
        }

        itemList_2 = new GameObject[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            GameObject myTmp = Instantiate(itemPrefab_2);
            myTmp.SetActive(false);
            itemList_2[i] = myTmp;
        }
    }

    public GameObject getItem(int itemNo)
    {
        if (itemNo == 1)
        {
            for (int i = 0; i < itemCount; i++)
            {
                // Activating before returning marks the copy as taken, so two calls in the same
                // frame get different objects.
                if (!itemList_1[i].activeInHierarchy)
                {
                    itemList_1[i].SetActive(true);
                    return itemList_1[i];
                }
            }
        }
        else if (itemNo == 2)
        {
            for (int i = 0; i < itemCount; i++)
            {
                if (!itemList_2[i].activeInHierarchy)
                {
                    itemList_2[i].SetActive(true);
                    return itemList_2[i];
                }
            }
        }
        // Reached when every copy in the chosen pool is active or itemNo is neither 1 nor 2;
        // callers must handle null.
        return null;
    }
}
