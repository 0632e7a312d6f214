using UnityEngine;

/// <summary>
/// The pickup that an airdrop crate leaves: ammo for the weapon the crate was called for, or a
/// medkit. The living player collects it by touching it.
/// </summary>
public class CollectibleController : MonoBehaviour, IItem
{
    /// <summary>
    /// heath is the name that AmmoController and SceneController give the medkit.
    /// </summary>
    public enum CollectibleType
    {
        ammo,
        medkit,
        heath = medkit
    }

    public CollectibleType _collectibleType;
    public int healthCount;

    public void TakeItem()
    {
        MyPlayerController _player = SceneController.Instance._playerController;
        if (_collectibleType == CollectibleType.ammo)
        {
            Mission _mission = SceneController.Instance._missionManager.curruntMission;
            int ammo = 0;
            switch (AmmoController._spawnWeaponType)
            {
                case MyPlayerController.WeaponType.pistol:
                    ammo = _mission.PistolAmmoCountLootBox;
                    break;
                case MyPlayerController.WeaponType.rifle:
                    ammo = _mission.rifleAmmoCountLootBox;
                    break;
                case MyPlayerController.WeaponType.shootgun:
                    ammo = _mission.shootgunAmmoCountLootBox;
                    break;
            }
            _player.TakeAmmo(ammo, AmmoController._spawnWeaponType);
        }
        else
        {
            _player.TakeHeath(healthCount);
        }
        // Lets the next crate of this kind drop.
        AmmoController.CanSpawnItem(_collectibleType);
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MyPlayerController _player = collision.GetComponent<MyPlayerController>();
        if (_player != null && !_player.dead)
        {
            TakeItem();
        }
    }
}
