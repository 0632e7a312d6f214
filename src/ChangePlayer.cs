using UnityEngine;

/// <summary>
/// Applies the current weapon's PlayerType to the player: its animator controller, its bullet spawn
/// point and the flame and shell points (children 3 and 4) that WeaponHandler uses.
/// </summary>
public class ChangePlayer : MonoBehaviour
{
    public PlayerType _PistolType;
    public PlayerType _RifleType;
    public PlayerType _ShootgunType;
    public PlayerType currentPlayerType;

    public void ChangePlayerController(MyPlayerController.WeaponType _weaponType)
    {
        switch (_weaponType)
        {
            case MyPlayerController.WeaponType.pistol:
                currentPlayerType = _PistolType;
                break;
            case MyPlayerController.WeaponType.rifle:
                currentPlayerType = _RifleType;
                break;
            case MyPlayerController.WeaponType.shootgun:
                currentPlayerType = _ShootgunType;
                break;
        }
        ApplyPlayerType();
    }

    /// <summary>
    /// Makes current the PlayerType whose controller the player's Animator has, and sets the weapon
    /// type from it.
    /// </summary>
    public void CheckCurrentAnimator(ref MyPlayerController.WeaponType _weaponType)
    {
        RuntimeAnimatorController _anim = GetComponent<MyPlayerController>()._animator.runtimeAnimatorController;
        PlayerType[] _types = { _PistolType, _RifleType, _ShootgunType };
        for (int i = 0; i < _types.Length; i++)
        {
            if (_types[i]._anim == _anim)
            {
                currentPlayerType = _types[i];
                _weaponType = currentPlayerType._weaponType;
                ApplyPlayerType();
                return;
            }
        }
    }

    void ApplyPlayerType()
    {
        MyPlayerController _player = GetComponent<MyPlayerController>();
        _player._animator.runtimeAnimatorController = currentPlayerType._anim;
        _player._weapon.bulletSpawn.localPosition = currentPlayerType.posBulletSpawn;
        transform.GetChild(3).localPosition = currentPlayerType.posFlameEffect;
        transform.GetChild(4).localPosition = currentPlayerType.posBulletScatter;
    }
}
