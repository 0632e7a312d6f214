/*
 * A parachute drop carrying an item in its first child. Each enable shows that child, clears
 * worked and schedules DestroyMe after time_to_destroy. The first touch by a live player places a
 * pooled loot item of the same type at the child and hides it; DestroyMe deactivates the drop and,
 * when nothing was collected, passes the type to AmmoController.CanSpawnItem.
 */
using UnityEngine;

public class LootController : MonoBehaviour {
    public bool worked;
    public float time_to_destroy;

    public CollectibleController.CollectibleType _collectibleType;

    void OnEnable () {
        // Must come before the Invoke below: InitiateParacute calls CancelInvoke, which would
        // otherwise cancel the new timer.
        InitiateParacute();
        Invoke("DestroyMe" , time_to_destroy);
        if(_collectibleType == CollectibleController.CollectibleType.ammo)
        {
            WeaponSystem.SetImageAmmoUI(transform.GetChild(0).GetComponentInChildren<SpriteRenderer>(), AmmoController._spawnWeaponType);
        }     
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        MyCharacterController player = collision.GetComponent<MyCharacterController>();
        if (player != null)
        {
            if (worked == false && SceneController.Instance._playerController.dead == false)
            {
                GameObject loot = SceneController.Instance._lootPool.getLootItem(_collectibleType);
                loot.transform.position = transform.GetChild(0).transform.position;
                transform.GetChild(0).gameObject.SetActive(false);
                loot.SetActive(true);
                worked = true;
            }
        }
    }

    public void DestroyMe()
    {
        gameObject.SetActive(false);
        if(worked == false)
        {
            AmmoController.CanSpawnItem(_collectibleType);
        }
    }

    public void InitiateParacute()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        CancelInvoke();
        worked = false;
    }
}
