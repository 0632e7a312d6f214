/*
 * Public entry points that forward a character's attack and produce its side effects. These cover
 * melee damage to the player when close enough, part and flash effects taken from the scene's
 * pools, and removal of a carried rock. Positions come from siblings by index under the parent, so
 * the order of the parent's children matters: the fourth child anchors flashes and enemy parts,
 * and the fifth child places shells.
 */
using UnityEngine;
using Random = UnityEngine.Random;


public class WeaponHandler : MonoBehaviour
{
    [SerializeField]
    private MyCharacterController _char;
    [SerializeField] private ZombieController _zombie;

    public float distanceToAttack;

    public void Attack()
    {
        _char.Attack();
    }

    public void CheckAttackState()
    {
         // Compares squared lengths: with distanceToAttack 2, the player is hit when the squared
         // length is at most 4.
         if ((PlayerPosition.position - transform.position).sqrMagnitude <=
            distanceToAttack * distanceToAttack)
          {
              // Damage and attack sound come from the shared resource settings and apply on every
              // call while the player is in range.
              SceneController.Instance._playerController.TakeDamage(ResourcesController._Instance.EnemyDamage, transform.position);
              SoundManager.Instance.PlayOneShot(ResourcesController._Instance.GetEnemyAttackSound());
          }
    }

    public void DoEffect()
    {
        // GetChild(3) is the parent's fourth child, zero-based.
        SceneController.Instance._enemyPartsPool.getPoolItem().transform.position = transform.parent.GetChild(3).position;
        _zombie.gameObject.layer = 23;
    }

    public void DoFlame()
    {
        // Reads the player's static weapon type, so the flash and shell match the player's current
        // weapon.
        switch (MyPlayerController.weaponType)
        {
            case MyPlayerController.WeaponType.pistol:
                // Copying the player's scale mirrors the flash to the side the player faces.
                Vector2 vectorPistol = SceneController.Instance._playerController.transform.localScale;
                GameObject flamePistol = SceneController.Instance._playerFlamePool.getPoolItem();
                flamePistol.transform.localScale = vectorPistol;
                flamePistol.transform.position = transform.parent.GetChild(3).position;
                // Parenting to the anchor makes the flash follow it after it spawns.
                flamePistol.transform.parent = transform.parent.GetChild(3).transform;
                // The variable is reused for the shell, which is only positioned and not parented.
                flamePistol = SceneController.Instance._playerShellPistolPool.getPoolItem();
                flamePistol.transform.position = transform.parent.GetChild(4).position;
                break;
            case MyPlayerController.WeaponType.shootgun:
                Vector2 vectorShootgun = SceneController.Instance._playerController.transform.localScale;
                GameObject flameShootgun = SceneController.Instance._playerFlamePool.getPoolItem();
                flameShootgun.transform.localScale = vectorShootgun;
                flameShootgun.transform.position = transform.parent.GetChild(3).position;
                flameShootgun.transform.parent = transform.parent.GetChild(3).transform;
                flameShootgun = SceneController.Instance._playerShellShootgunPool.getPoolItem();
                flameShootgun.transform.position = transform.parent.GetChild(4).position;
                break;
            case MyPlayerController.WeaponType.rifle:
                Vector2 vectorRifle = SceneController.Instance._playerController.transform.localScale;
                GameObject flameRifle = SceneController.Instance._playerFlamePool.getPoolItem();
                flameRifle.transform.localScale = vectorRifle;
                flameRifle.transform.position = transform.parent.GetChild(3).position;
                flameRifle.transform.parent = transform.parent.GetChild(3).transform;
                // The rifle takes its shells from the pistol shell pool.
                flameRifle = SceneController.Instance._playerShellPistolPool.getPoolItem();
                flameRifle.transform.position = transform.parent.GetChild(4).position;
                break;
            default:
                break;
        }
    }

    public void GetAttackType()
    {
        _zombie.GetAttackType();
    }

    public void Throw()
    {
        if (_zombie.rock != null)
        {
            // The reference and the near flag are cleared before the rock is disabled, so the
            // zombie no longer holds it.
            GameObject temp = _zombie.rock;
            _zombie.rock = null;
            _zombie.rock_is_near = false;
            // The effect is placed at the rock's position, read before the rock is deactivated.
            SceneController.Instance._FirePilePartsPool.getPoolItem().transform.position = temp.transform.position;
            temp.GetComponent<BoxCollider2D>().enabled = false;
            temp.SetActive(false);
        }
    }

    public void PlayReload()
    {
    }
}
