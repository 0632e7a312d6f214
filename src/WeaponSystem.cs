/*
 * Tracks which weapon types the player has unlocked and the ammo stored for each type. The held
 * weapon's counts live on the player's _weapon object. Every switch first saves those counts into
 * this class's fields under the static MyPlayerController.weaponType and zeroes them. It then
 * loads or grants ammo for the new type and tells the player controller to change. InitBullets
 * sets up a mission, AddPlayerType handles pickups, and ChangeWapon steps through the unlocked
 * list in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WeaponSystem : MonoBehaviour
{
    
    /// <summary>
    /// The order of this list is the cycling order used by ChangeWeapon. AddItem keeps each type in
    /// it at most once.
    /// </summary>
    public List<PlayerType> _UnblockedPlayerTypes = new List<PlayerType>();
    /// <summary>
    /// Per-type stored counts. For the weapon in hand they are refreshed only when
    /// SetPreviousWeapon runs at the next switch.
    /// </summary>
    public int ammoRifleInBuffel;

    public int ammoPistolInBuffel;
    public int ammoShootgunInBuffel; 

    public int ammoRifleInCartridge; 
    public int ammoPistolInCartridge;
    public int ammoShootgunInCartridge;  


    public Image AmmoUI;

    /// <summary>
    /// Handles a weapon pickup. The ammo passed to TakeAmmo is that type's stored InBuffel count
    /// plus the pickup amount: 10 stored rifle rounds and a 30-round pickup give 40. The type is
    /// unlocked if it was not already and becomes the current static type; the sprite and maximum
    /// counts are then set before the controller switches.
    /// </summary>
    public void AddPlayerType(MyPlayerController.WeaponType _weapon,int ammoCount)
    {
       MyPlayerController.Weapon _currentWeapon= SceneController.Instance._playerController._weapon;
       MyPlayerController _pl = SceneController.Instance._playerController;

        int ammo = 0;
        // This must run before weaponType is overwritten below. It saves the live counts under the
        // type still in hand and then zeroes them.
        SetPreviousWeapon(_weapon);
        PlayerType _current = null; 

        switch(_weapon)
        {
            case MyPlayerController.WeaponType.pistol:
                _current= SceneController.Instance._playerController._changePlayer._PistolType;
                  ammo = ammoPistolInBuffel+ammoCount;
                break;
            case MyPlayerController.WeaponType.rifle:
                _current = SceneController.Instance._playerController._changePlayer._RifleType;
                ammo = ammoRifleInBuffel + ammoCount;
                  break;
            case MyPlayerController.WeaponType.shootgun:
                _current = SceneController.Instance._playerController._changePlayer._ShootgunType;
                  ammo = ammoShootgunInBuffel+ammoCount;
                break;

        }

        AddItem(_current);
        MyPlayerController.weaponType= _current._weaponType;
        // Reads the static weaponType, so it has to follow the assignment above.
        SetImageAmmoUI(AmmoUI);
        _currentWeapon.maxBulletsInBuffel = _current.maxBulletsInBuffel;
        _currentWeapon.maxBulletsInCartridge = _current.maxBulletsInCartridge;
        _pl.TakeAmmo(ammo);
        SceneController.Instance._playerController._changePlayer.ChangePlayerController(_weapon);
   
    }

    /// <summary>
    /// Removes the matching type from the unlocked list. A type not in the list leaves the list
    /// unchanged.
    /// </summary>
    public void DeletePlayerType(MyPlayerController.WeaponType _weapon, int ammoCount)
    {
        switch (_weapon)
        {
            case MyPlayerController.WeaponType.pistol:
                RemoveItem(SceneController.Instance._playerController._changePlayer._PistolType);  
                  break;
            case MyPlayerController.WeaponType.rifle:
                RemoveItem(SceneController.Instance._playerController._changePlayer._RifleType);
                  break;
            case MyPlayerController.WeaponType.shootgun:
                RemoveItem(SceneController.Instance._playerController._changePlayer._ShootgunType);
                  break;
        }

    }
    void AddItem(PlayerType _playerType)
    {
       if( _UnblockedPlayerTypes.Contains(_playerType))
        {
            return;
        }

        _UnblockedPlayerTypes.Add(_playerType);

    }

    void RemoveItem(PlayerType _playerType)
    {
        if (!_UnblockedPlayerTypes.Contains(_playerType))
        {
            return;
        }

        _UnblockedPlayerTypes.Remove(_playerType);

    }

    /// <summary>
    /// Copies the held weapon's InBuffel and InCartridge counts into the fields for
    /// MyPlayerController.weaponType, then clears both live counts. A type with no case saves
    /// nothing but is still cleared.
    /// </summary>
    void SetPreviousWeapon(MyPlayerController.WeaponType _weapon)
    {
        MyPlayerController.Weapon _previousWeapon = SceneController.Instance._playerController._weapon;

       
        switch (MyPlayerController.weaponType)
        {
            case MyPlayerController.WeaponType.pistol:
                ammoPistolInBuffel = _previousWeapon.bulletsInBuffel;
                ammoPistolInCartridge = _previousWeapon.bulletsInCartridge;
                break;
            case MyPlayerController.WeaponType.rifle:
                ammoRifleInBuffel= _previousWeapon.bulletsInBuffel;
                ammoRifleInCartridge = _previousWeapon.bulletsInCartridge;
                break;
            case MyPlayerController.WeaponType.shootgun:
                ammoShootgunInBuffel= _previousWeapon.bulletsInBuffel;
                ammoShootgunInCartridge= _previousWeapon.bulletsInCartridge;
                break;
        }
        _previousWeapon.bulletsInBuffel = 0;
        _previousWeapon.bulletsInCartridge = 0;
    }

    public void ChangeWapon()
    {
        ChangeWeaponStuff(ChangeWeapon());
    }
     /// <summary>
     /// Saves the outgoing weapon, then loads the target type's stored counts, ammo sprite and
     /// limits into the held weapon. If the target is the current type, the counts just saved are
     /// the ones reloaded, so nothing is lost.
     /// </summary>
     public void ChangeWeaponStuff(MyPlayerController.WeaponType _weapon)
    {
        MyPlayerController.Weapon _currentWeapon = SceneController.Instance._playerController._weapon;
        MyPlayerController _pl = SceneController.Instance._playerController;
        // This reads the live counts and the old static type, so it has to run before either is
        // replaced below.
        SetPreviousWeapon(MyPlayerController.weaponType);


        PlayerType _current = null;
        switch (_weapon)
        {
            case MyPlayerController.WeaponType.pistol:
                _current = SceneController.Instance._playerController._changePlayer._PistolType;
                _currentWeapon.bulletsInBuffel = ammoPistolInBuffel;
                _currentWeapon.bulletsInCartridge = ammoPistolInCartridge;
                AmmoUI.sprite = ResourcesController._Instance.ammoPistol;
                break;
            case MyPlayerController.WeaponType.rifle:
                _current = SceneController.Instance._playerController._changePlayer._RifleType;
                _currentWeapon.bulletsInBuffel= ammoRifleInBuffel;
                _currentWeapon.bulletsInCartridge= ammoRifleInCartridge;
                AmmoUI.sprite = ResourcesController._Instance.ammoRifle;
                break;
            case MyPlayerController.WeaponType.shootgun:
                _current = SceneController.Instance._playerController._changePlayer._ShootgunType;
                _currentWeapon.bulletsInBuffel = ammoShootgunInBuffel;
                _currentWeapon.bulletsInCartridge = ammoShootgunInCartridge;
                AmmoUI.sprite = ResourcesController._Instance.ammoShootgun;
                break;
        }

        MyPlayerController.weaponType = _current._weaponType;
        _currentWeapon.maxBulletsInBuffel = _current.maxBulletsInBuffel;
        _currentWeapon.maxBulletsInCartridge = _current.maxBulletsInCartridge;
        SceneController.Instance.UpdateUI();
        SceneController.Instance._playerController._changePlayer.ChangePlayerController(_weapon);

    }

    /// <summary>
    /// Returns the type after the current one, wrapping at the end. With [pistol, rifle, shotgun]
    /// and shotgun current, (2 + 1) % 3 = 0 gives pistol. A current type missing from the list has
    /// index -1, which gives the first entry. An empty list makes the modulo throw.
    /// </summary>
    public MyPlayerController.WeaponType ChangeWeapon()
    {
        int i = _UnblockedPlayerTypes.IndexOf(SceneController.Instance._playerController._changePlayer.currentPlayerType);
        int _next = (i + 1) % _UnblockedPlayerTypes.Count;
        return _UnblockedPlayerTypes[_next]._weaponType;
    }

    /// <summary>
    /// Rebuilds the unlocked list for the current mission. The pistol is always unlocked, and its
    /// stored and held InBuffel counts and limits come from the mission and the pistol type. The
    /// rifle and shotgun are unlocked, with their mission InBuffel counts, only when the mission's
    /// ammo count for them is above zero. Cartridge counts are not set here.
    /// </summary>
    public  void InitBullets()
    {
        _UnblockedPlayerTypes.Clear();

        Mission _mission = SceneController.Instance._missionManager.curruntMission;


        _UnblockedPlayerTypes.Add(SceneController.Instance._playerController._changePlayer._PistolType);
        ammoPistolInBuffel= _mission.InitPistolBulletInBuffel;
        SceneController.Instance._playerController._weapon.
          bulletsInBuffel = ammoPistolInBuffel;
        SceneController.Instance._playerController._weapon.
            maxBulletsInCartridge = SceneController.Instance._playerController._changePlayer._PistolType.maxBulletsInCartridge;
        SceneController.Instance._playerController._weapon.
            maxBulletsInBuffel = SceneController.Instance._playerController._changePlayer._PistolType.maxBulletsInBuffel;


        if (_mission.rifleAmmoCount>0)
        {
            ammoRifleInBuffel = _mission.InitRifleBulletInBuffel;
            _UnblockedPlayerTypes.Add(SceneController.Instance._playerController._changePlayer._RifleType);
        }
        if( _mission.shootgunAmmoCount>0)
        {
            ammoShootgunInBuffel = _mission.InitShootgunBulletInBuffel;
            _UnblockedPlayerTypes.Add(SceneController.Instance._playerController._changePlayer._ShootgunType);
        }

    }

    /// <summary>
    /// Picks the ammo icon from the static current weapon type. A type with no case leaves the
    /// sprite unchanged.
    /// </summary>
    public static void SetImageAmmoUI(Image img)
    {
        switch (MyPlayerController.weaponType) 
        {
            case MyPlayerController.WeaponType.pistol:
                img.sprite = ResourcesController._Instance.ammoPistol;
                break;
            case MyPlayerController.WeaponType.rifle:
                img.sprite = ResourcesController._Instance.ammoRifle;
                break;
            case MyPlayerController.WeaponType.shootgun:
                img.sprite = ResourcesController._Instance.ammoShootgun;
                break;
        }
    }

    /// <summary>
    /// Same mapping for a SpriteRenderer, using the type passed in instead of the current one.
    /// </summary>
    public static void SetImageAmmoUI(SpriteRenderer  img, MyPlayerController.WeaponType _spawnWeaponType)
    {
        switch (_spawnWeaponType)
        {
            case MyPlayerController.WeaponType.pistol:
                img.sprite = ResourcesController._Instance.ammoPistol;
                break;
            case MyPlayerController.WeaponType.rifle:
                img.sprite = ResourcesController._Instance.ammoRifle;
                break;
            case MyPlayerController.WeaponType.shootgun:
                img.sprite = ResourcesController._Instance.ammoShootgun;
                break;
        }
    }
}
