using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// countOfEach zombies of every prefab, made in Start and parented under this object. A zombie is
/// handed out once until it is pushed back.
/// </summary>
public class EnemyPool : MonoBehaviour
{
    public int countOfEach;
    public List<GameObject> enemyPrefabs;
    public List<GameObject> enemyList;

    void Start()
    {
        enemyList = new List<GameObject>();
        for (int i = 0; i < enemyPrefabs.Count; i++)
        {
            for (int j = 0; j < countOfEach; j++)
            {
                GameObject myTmp = Instantiate(enemyPrefabs[i]);
                myTmp.SetActive(false);
                myTmp.transform.parent = transform;
                enemyList.Add(myTmp);
            }
        }
    }

    /// <summary>
    /// A random waiting zombie, activated, or null when none is left.
    /// </summary>
    public GameObject getItem()
    {
        if (enemyList.Count == 0)
        {
            return null;
        }
        int i = Random.Range(0, enemyList.Count);
        GameObject _enemy = enemyList[i];
        enemyList.RemoveAt(i);
        _enemy.SetActive(true);
        return _enemy;
    }

    public void PushItem(GameObject enemy)
    {
        if (!enemyList.Contains(enemy))
        {
            enemyList.Add(enemy);
        }
    }
}
