/*
 * Drives a pooled projectile. On enable it schedules its own return to the player's bullet pool
 * after timeToDestroy and shows its sprite after timeToEnableRender; on disable it cancels both.
 * When a player-fired shot hits an entity, it deals damage chosen by the player's current weapon.
 * It plays an impact effect on ground, explosives or dead ends, damages a dead end that has a
 * controller, then returns to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using BTAI;
using UnityEngine;

public class projectileController : MonoBehaviour
{
    public enum Shooter
    {
        Player,
        Enemy
    }

    public SpriteRenderer render;

    public float timeToEnableRender;

    public Rigidbody2D _rigid;
    public Vector2 velocity;
    public float damage;

    public SpriteRenderer _renderer;
    public LayerMask layerAttack;
    public Animator _anim;

    public Shooter _currentShooter;

    public float timeToDestroy;

    public void SetRenderTrue()
    {
        render.enabled = true;
    }

    public void SetRenderFalse()
    {
        render.enabled = false;
    }

    void OnEnable()
    {
        // Invoked by name, so DestroyInTime and SetRenderTrue must keep these names.
        Invoke("DestroyInTime", timeToDestroy);
        Invoke("SetRenderTrue",timeToEnableRender);
    }

    public void Destroy()
    {
        
        // Deactivating triggers OnDisable, which cancels any delayed calls still pending.
        SceneController.Instance.playerBulletPool.TakeBack(gameObject);
        SetRenderFalse();
        gameObject.SetActive(false);
    }

    private void DestroyInTime()
    {
        Destroy();
    }

    private void OnDisable()
    {
        // Without this, a bullet taken from the pool again could receive delayed calls scheduled
        // during its previous use.
        CancelInvoke();
    }

    public void ThrowProjectile()
    {
        // Impulse applies the whole velocity as a single push scaled by the body's mass.
        _rigid.AddForce(velocity, ForceMode2D.Impulse);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Entity en = collision.collider.GetComponent<Entity>();

        if (en != null)
        {
            // Hitting another bullet returns before Destroy, so this projectile keeps flying.
            if (en.entityType == Entity.EntityType.bullet) return;
            // Enemy shots reach this point but deal no damage here.
            if (_currentShooter == Shooter.Player)
            {
                int damage = 0;
                // A weapon type not listed below leaves damage at 0.
                switch (MyPlayerController.weaponType)
                {
                    case MyPlayerController.WeaponType.pistol:
                        damage = ResourcesController._Instance.PlayerDamagePistol;
                        break;
                    case MyPlayerController.WeaponType.shootgun:
                        damage = ResourcesController._Instance.PlayerDamageShootGun;
                        break;
                    case MyPlayerController.WeaponType.rifle:
                        damage = ResourcesController._Instance.PlayerDamageRifleAuto;
                        break;
                }

                // The damage depends on the player's weapon at the moment of impact, not when the
                // shot was fired.
                en.TakeDamage(damage, velocity, transform.position);
            }
        }

        // && binds tighter than ||: ground and explosives always qualify, but a DeadEnd qualifies
        // only when it has no DeadEndController.
        if (collision.collider.CompareTag("Ground") ||
            collision.collider.GetComponent<ExplosivesController>() != null ||
            collision.collider.CompareTag("DeadEnd") &&
            collision.collider.GetComponent<DeadEndController>() == null)
        {
            PlayEffect(true);
        }

        if (collision.collider.CompareTag("DeadEnd"))
        {
            DeadEndController _deadEnd = collision.collider.GetComponent<DeadEndController>();
            if (_deadEnd != null)
            {
                _deadEnd.TakeDamage();
            }

            // No sound here, so a DeadEnd without a controller gets two effects, the first of them
            // with sound.
            PlayEffect(false);
        }

        Destroy();
    }

    public IEnumerator blink()
    {
        // Five off/on blinks of 0.1 s each take about one second, then the object is destroyed
        // outright instead of being pooled.
        for (int i = 0; i < 5; i++)
        {
            _renderer.enabled = false;
            yield return new WaitForSeconds(0.1f);
            _renderer.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }

        DestroyImmediate(gameObject);
    }

    public void HitEffect(Entity.EntityType entityType)
    {
        GameObject effect = SceneController.Instance._explodePool2.getPoolItem();

        effect.transform.position = transform.position;
        // The effect is mirrored when the projectile travels left.
        if (velocity.x < 0)
        {
            effect.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            effect.transform.localScale = new Vector2(1, 1);
        }

        // Places the effect the same way as PlayEffect, without sound, then returns the projectile
        // to the pool.
        Destroy();
    }

    public void PlayEffect(bool playSound)
    {
        GameObject effect = SceneController.Instance._explodePool2.getPoolItem();
        effect.transform.position = transform.position;

        if (velocity.x < 0)
        {
            effect.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            effect.transform.localScale = new Vector2(1, 1);
        }

        if (playSound) SoundManager.Instance.PlayOneShot(ResourcesController._Instance.ShootInGround);
    }
}
