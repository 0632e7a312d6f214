/*
 * Four pools of itemCount inactive copies, for ammo and medkit parachutes and ammo and medkit
 * loot, are built in Start under this object. getLootParacute and getLootItem each activate and
 * return the first inactive copy of the requested type; a copy becomes free again once something
 * deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LootPool : MonoBehaviour {

    public int itemCount;
    public GameObject AmmoParachute;
    public List<GameObject> AmmoParachuteList;

    public GameObject HealthParachute;
    public List<GameObject> HealthParachuteList;

    public GameObject AmmoLoot;
    public List<GameObject> AmmoLootList;

    public GameObject HealthLoot;
    public List<GameObject> HealthLootList;

    // Use this for initialization
    void Start()
    {
        // Start builds new lists, replacing anything assigned in the inspector, so pooled copies
        // exist only after Start has run.
        AmmoParachuteList = new List<GameObject>();
        for (int i = 0; i < itemCount; i++)
        {
            GameObject myTmp = Instantiate(AmmoParachute);
            myTmp.SetActive(false);
            // Because copies are children of this object, activeInHierarchy reads false for all of
            // them whenever the pool object itself is inactive, so the pool object must stay
            // active for the free-slot test below to work.
            myTmp.transform.parent = transform;
            AmmoParachuteList.Add(myTmp);
        }

        HealthParachuteList = new List<GameObject>();
        for (int i = 0; i < itemCount; i++)
        {
            GameObject myTmp = Instantiate(HealthParachute);
            myTmp.SetActive(false);
            myTmp.transform.parent = transform;
            HealthParachuteList.Add(myTmp);
        }

        AmmoLootList = new List<GameObject>();
        for (int i = 0; i < itemCount; i++)
        {
            GameObject myTmp = Instantiate(AmmoLoot);
            myTmp.SetActive(false);
            myTmp.transform.parent = transform;
            AmmoLootList.Add(myTmp);
        }

        HealthLootList = new List<GameObject>();
        for (int i = 0; i < itemCount; i++)
        {
            GameObject myTmp = Instantiate(HealthLoot);
            myTmp.SetActive(false);
            myTmp.transform.parent = transform;
            HealthLootList.Add(myTmp);
        }
    }

    /// <summary>
    /// Activating the copy before returning it marks it taken, so repeated calls in one frame hand
    /// out different objects; types other than ammo and medkit, or a full pool, give null.
    /// </summary>
    public GameObject getLootParacute(CollectibleController.CollectibleType _type )
    {
        if (_type == CollectibleController.CollectibleType.ammo)
        {
            for (int i = 0; i < AmmoParachuteList.Count; i++)
            {
                if (!AmmoParachuteList[i].activeInHierarchy)
                {
                    AmmoParachuteList[i].SetActive(true);
                    return AmmoParachuteList[i];
                }
            }
        }
        else if(_type == CollectibleController.CollectibleType.medkit)
        {
            for (int i = 0; i < HealthParachuteList.Count; i++)
            {
                if (!HealthParachuteList[i].activeInHierarchy)
                {
                    HealthParachuteList[i].SetActive(true);
                    return HealthParachuteList[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same search over the loot lists; LootController places the returned, already active item at
    /// its parachute's position.
    /// </summary>
    public GameObject getLootItem(CollectibleController.CollectibleType _type)
    {
        if (_type == CollectibleController.CollectibleType.ammo)
        {
            for (int i = 0; i < AmmoLootList.Count; i++)
            {
                if (!AmmoLootList[i].activeInHierarchy)
                {
                    AmmoLootList[i].SetActive(true);
                    return AmmoLootList[i];
                }
            }
        }
        else if (_type == CollectibleController.CollectibleType.medkit)
        {
            for (int i = 0; i < HealthLootList.Count; i++)
            {
                if (!HealthLootList[i].activeInHierarchy)
                {
                    HealthLootList[i].SetActive(true);
                    return HealthLootList[i];
                }
            }
        }

        return null;
    }
}
