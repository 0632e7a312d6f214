using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's bullets and the comment bubbles, made from their prefabs in Start and parented under
/// this object.
/// </summary>
public class BulletPool : MonoBehaviour
{
    public int bulletCount;
    public GameObject bulletPrefab;
    public List<GameObject> bulletList;

    public int commentCount;
    public GameObject commentPrefab;
    public List<GameObject> commentList;

    void Start()
    {
        bulletList = new List<GameObject>();
        for (int i = 0; i < bulletCount; i++)
        {
            bulletList.Add(MakeItem(bulletPrefab));
        }

        commentList = new List<GameObject>();
        for (int i = 0; i < commentCount; i++)
        {
            commentList.Add(MakeItem(commentPrefab));
        }
    }

    GameObject MakeItem(GameObject prefab)
    {
        GameObject myTmp = Instantiate(prefab);
        myTmp.SetActive(false);
        myTmp.transform.parent = transform;
        return myTmp;
    }

    /// <summary>
    /// Never null: when every bullet is in use the pool grows by one.
    /// </summary>
    public GameObject getPlayerBullet()
    {
        GameObject _bullet = getItem(bulletList);
        if (_bullet == null)
        {
            _bullet = MakeItem(bulletPrefab);
            bulletList.Add(_bullet);
            _bullet.SetActive(true);
        }
        return _bullet;
    }

    public void TakeBack(GameObject bullet)
    {
        bullet.SetActive(false);
    }

    /// <summary>
    /// Null when every comment bubble is in use.
    /// </summary>
    public GameObject getComment()
    {
        return getItem(commentList);
    }

    GameObject getItem(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].activeInHierarchy)
            {
                list[i].SetActive(true);
                return list[i];
            }
        }
        return null;
    }
}
