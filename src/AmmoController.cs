/*
 * Drops ammo or health loot above the player from the scene's loot pool. Ammo drops when the
 * player's weapon is fully empty; health drops when health falls below a threshold. Static flags
 * allow only one pending drop of each kind; a spawn clears its flag and CanSpawnItem sets it
 * again. An ammo drop also spends one of the mission's drop budget and sets the balloon's icon for
 * the weapon held at that moment.
 */
using UnityEngine;

public class AmmoController : MonoBehaviour
{
    /// <summary>
    /// These flags are static, so every instance shares them. Once a drop spawns, they stay false
    /// until CanSpawnItem is called for that type.
    /// </summary>
    public  static   bool canSpawnAmmo=true,
        canSpawnHealth=true;
    public static MyPlayerController.WeaponType _spawnWeaponType;
    public Vector3 spawnOffset;
    public int healththreshold;

    public void CheckAmmoState(MyPlayerController _player)
    {
        if (!SceneController.Instance._missionManager.IsAmmoAvailable())
            return;


        // Both bulletsInBuffel and bulletsInCartridge must be at or below zero, no ammo drop may
        // be pending, and the player must be alive.
        if (_player._weapon.bulletsInBuffel <=0 &&
            _player._weapon.bulletsInCartridge <=0
            && canSpawnAmmo && !_player.dead)
        {
            
            SceneController.Instance._missionManager.DecrementDropCount();

            // The weapon type is recorded now, so the icon matches the weapon that ran dry, even
            // if the player switches later.
            _spawnWeaponType = MyPlayerController.weaponType;
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.plane);
            canSpawnAmmo = false;
         GameObject balloon =  SpawnLoot(CollectibleController.CollectibleType.ammo,_player.transform.position + spawnOffset);

            // The icon sprite is searched for under the first child of the spawned object.
            WeaponSystem.SetImageAmmoUI(balloon.transform.GetChild(0).GetComponentInChildren<SpriteRenderer>(), _spawnWeaponType);
        }
    }

    public void CheckHealtState(MyPlayerController _player)
    {
        // The check is strictly below. With healththreshold 30, health 30 spawns nothing and
        // health 29 spawns a drop.
        if (_player.Health < healththreshold && canSpawnHealth && !_player.dead)
        {
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.plane);
            canSpawnHealth = false;

           SpawnLoot(CollectibleController.CollectibleType.heath, _player.transform.position + spawnOffset);


        }
    }

    public GameObject SpawnLoot(CollectibleController.CollectibleType _type, Vector3 pos)
    {
        // Takes an object of the requested loot type from the pool and moves it to pos. The object
        // is returned so callers can adjust it.
        GameObject go = SceneController.Instance._lootPool.getLootParacute(_type);

        go.transform.position = pos;

        return go;
    }

    public static void CanSpawnItem(CollectibleController.CollectibleType _type)
    {
        // Types other than ammo and heath leave both flags unchanged.
        if(_type == CollectibleController.CollectibleType.ammo)
        {
            canSpawnAmmo = true;
        }else if(_type == CollectibleController.CollectibleType.heath)
        {
            canSpawnHealth = true;
        }
    }
}
