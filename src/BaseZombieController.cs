/*
 * Shared movement, facing and animation plumbing for zombie enemies built on Entity.
 * InitComponents fills in the animator, transform, rigidbody and collider references that the
 * other methods read, and it resets currentState to initState. OnMovement writes the stored
 * velocity into the rigidbody. OnAnimate then mirrors the rigidbody velocity and the movement
 * flags into animator parameters through pre-hashed IDs. Flip mirrors the sprite against the
 * current horizontal velocity, and HitEffect places a pooled blood effect at a hit point.
 */
using UnityEngine;
using System;

public class BaseZombieController : Entity
{
    /// <summary>
    /// Serializable, so these values can be tuned per prefab in the inspector. The flags are
    /// written into the animator by OnAnimate, and velocity is applied by OnMovement.
    /// </summary>
    [System.Serializable]
    public class MovementSettings
    {
        public float InitSpeedX;
        public float InitSpeedY;
        public float speedX;
        public float speedY;
        public float CrawlSpeedBooster;

        public bool IsCrawling;
        public bool IsClimbing;
        public bool IsGrounded;

        public float maxSpeedX;
        public float maxSpeedY;
        public bool facingRight;
        public Vector2 velocity;
        public Vector2 colliderSizeStandUp;
        public Vector2 colliderOffsetStandUp;
        public Vector2 colliderSizeCrawl;
        public Vector2 colliderOffsetCrawl;

        public int deadType;
        public int hitType;
        public int attackType;
    }
    /// <summary>
    /// Each ID is hashed once per instance from a parameter name. The names must match the
    /// parameters of the Animator controller, or the matching Set calls affect nothing.
    /// </summary>
    [System.Serializable]
    public class AnimationSettings
    {
        public int speedXId = Animator.StringToHash("speedX");
        public int speedYId = Animator.StringToHash("speedY");
        public int deadTypeId = Animator.StringToHash("deadType");
        public int hitTypeId = Animator.StringToHash("hitType");
        public int IsCrawlingId = Animator.StringToHash("IsCrawling");
        public int IsFiringId = Animator.StringToHash("IsFiring");
        public int jumpId = Animator.StringToHash("jump");
        public int IsGroundedId = Animator.StringToHash("IsGrounded");
        public int hitId = Animator.StringToHash("HIT");
        public int deadId = Animator.StringToHash("DEAD");
        public int landingId = Animator.StringToHash("LANDING");
        public int attackSpeed = Animator.StringToHash("attackSpeed");
        public int attackRunSpeed = Animator.StringToHash("attackRunSpeed");
        public int IsClimbingId = Animator.StringToHash("IsClimbing");
        public int screamId = Animator.StringToHash("SCREAM");
        public int attackTypeId = Animator.StringToHash("attackType");
        public float _attackSpeed;
        public float _attackRunSpeed;
    }

    public int attack_layer_index;
    public BoxCollider2D _collider;
    protected bool isFiring;

    public CharacterStates currentState;
    public CharacterStates previousState;
    public CharacterStates initState;

    public enum CharacterStates
    {
        IDLE,
        RUN,
        ATTACK,
        HIT,
        JUMP,
        DEAD,
        FALLING,
        LANDING,
        PATROL,
        CLIMBING
    }

    [SerializeField]
    public MovementSettings _movementSettings = new MovementSettings();
    [SerializeField]
    public AnimationSettings _animationSettings = new AnimationSettings();


    /// <summary>
    /// The animator is taken from the first child rather than from this object, so the prefab needs
    /// at least one child, and that child carries the Animator.
    /// </summary>
    public virtual void InitComponents()
    {
        _animator = transform.GetChild(0).GetComponent<Animator>();
        _transform = GetComponent<Transform>();
        _rigid = GetComponent<Rigidbody2D>();
        _collider = GetComponent<BoxCollider2D>();
        currentState = initState;
    }

    public virtual void Attack()
    {

    }

    public virtual void OnAnimate()
    {
        // The absolute value makes speedX non-negative in both directions, while speedY stays
        // signed so rising and falling stay distinct.
        _animator.SetFloat(_animationSettings.speedXId, Mathf.Abs(_rigid.velocity.x));
        _animator.SetFloat(_animationSettings.speedYId, _rigid.velocity.y);
        _animator.SetBool(_animationSettings.IsCrawlingId, _movementSettings.IsCrawling);
        _animator.SetBool(_animationSettings.IsGroundedId, _movementSettings.IsGrounded);
        // Reads the property rather than the field, so any override of IsFiring drives the
        // animator.
        _animator.SetBool(_animationSettings.IsFiringId,IsFiring);
        _animator.SetInteger(_animationSettings.deadTypeId,_movementSettings.deadType);
        _animator.SetInteger(_animationSettings.hitTypeId, _movementSettings.hitType);
        _animator.SetFloat(_animationSettings.attackSpeed, _animationSettings._attackSpeed);
        _animator.SetFloat(_animationSettings.attackRunSpeed, _animationSettings._attackRunSpeed);
        _animator.SetBool(_animationSettings.IsClimbingId, _movementSettings.IsClimbing);
        _animator.SetInteger(_animationSettings.attackTypeId, _movementSettings.attackType);
    }

    public virtual bool IsFiring
    {
        get { return isFiring;}
        set {
            isFiring = value;
        }
    }

    public virtual void OnMovement()
    {
        // Replaces whatever velocity physics produced with the stored value on every call.
        _rigid.velocity = _movementSettings.velocity;
    }

    /// <summary>
    /// Example: facingRight is true and velocity.x is -2. Neither guard returns, so facingRight
    /// becomes false and scale.x goes from 1 to -1. A velocity.x of exactly 0 passes both guards,
    /// so each such call toggles the facing.
    /// </summary>
    public void Flip()
    {
        if (_movementSettings.facingRight && _rigid.velocity.x > 0)
            return; 
        if (_movementSettings.facingRight == false && _rigid.velocity.x < 0)
            return; 

        _movementSettings.facingRight = !_movementSettings.facingRight;
        Vector3 scale = _transform.localScale;
        scale.x *= -1;
        _transform.localScale = scale;
    }

    public void HitEffect(Vector2 velocity, Vector2 pos)
    {
        GameObject _hit = null;
        // A living target gets effects from the first blood pool, and a target with health at zero
        // or below gets them from the second.
        if (health > 0)
        {
            _hit = SceneController.Instance._bloodPool1.getPoolItem();
        }
        else
        {
            _hit = SceneController.Instance._bloodPool2.getPoolItem();
        }
        _hit.transform.position = pos;
        // Mirrors the effect to match the hit direction. The Vector2 converts to a Vector3 with z
        // set to 0.
        if (velocity.x < 0)
        {
            _hit.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            _hit.transform.localScale = new Vector2(1, 1);
        }
    }
}
