/*
 * Base for the player and enemy controllers: it holds the state enum, movement and animator
 * settings, and the shared steps that subclasses override or extend. InitComponents must run
 * first, since OnAnimate, OnMovement, Flip and HitEffect all use the animator, transform and
 * rigidbody it caches. Each frame OnAnimate copies the rigidbody velocity and the settings flags
 * into animator parameters, and OnMovement copies the settings velocity onto the rigidbody.
 */
using UnityEngine;

public class MyCharacterController : Entity
{
    public int attack_layer_index;
    protected bool isFiring = false;
    public enum CharacterStates {
        IDLE, RUN, ATTACK, HIT, JUMP, DEAD, FALLING, LANDING, PATROL
    }
    public CharacterStates currentState;
    public CharacterStates previousState;
    public CharacterStates initState;
    [SerializeField]
    public MovementSettings _movementSettings = new MovementSettings();
    [System.Serializable]
    public class MovementSettings
    {
        public float speedX;
        public float speedY;
        public bool IsCrawling;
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
    }
    [SerializeField] 
    public AnimationSettings _animationSettings = new AnimationSettings();
    [System.Serializable]
    public class AnimationSettings
    {
        /// <summary>
        /// Parameter names are hashed once, when the settings object is built, so each animator
        /// call passes an int instead of a string.
        /// </summary>
        public int speedXId = Animator.StringToHash("speedX");
        public int speedYId = Animator.StringToHash("speedY");
        public int deadTypeId = Animator.StringToHash("deadType");
        public int IsCrawlingId = Animator.StringToHash("IsCrawling");
        public int IsFiringId = Animator.StringToHash("IsFiring");
        public int jumpId = Animator.StringToHash("jump");
        public int IsGroundedId = Animator.StringToHash("IsGrounded");
        public int hitId = Animator.StringToHash("HIT");
        public int deadId = Animator.StringToHash("DEAD");
        public int landingId = Animator.StringToHash("LANDING");
        public int attackSpeed = Animator.StringToHash("attackSpeed");
        public int attackRunSpeed = Animator.StringToHash("attackRunSpeed");
        public int climbId = Animator.StringToHash("CLIMB");
        /// <summary>
        /// Plain values that OnAnimate sends on every call to the hashed attackSpeed and
        /// attackRunSpeed parameters.
        /// </summary>
        public float _attackSpeed;
        public float _attackRunSpeed;
    }

    public virtual void InitComponents()
    {
        // The Animator comes from the first child, so the object needs a child carrying one;
        // GetChild(0) throws when there are no children.
        _animator = transform.GetChild(0).GetComponent<Animator>();
        _transform = GetComponent<Transform>();
        _rigid = GetComponent<Rigidbody2D>();
        // Each call resets the state to the inspector-chosen initState.
        currentState = initState;
    }

    public virtual void Attack()
    {
    }

    public virtual void OnAnimate()
    {
        // Only the size of the horizontal speed is sent, so running left and running right give
        // the same value; vertical speed keeps its sign.
        _animator.SetFloat(_animationSettings.speedXId, Mathf.Abs(_rigid.velocity.x));
        _animator.SetFloat(_animationSettings.speedYId, _rigid.velocity.y);
        _animator.SetBool(_animationSettings.IsCrawlingId, _movementSettings.IsCrawling);
        _animator.SetBool(_animationSettings.IsGroundedId, _movementSettings.IsGrounded);
        // This reads the IsFiring property, so a subclass getter with side effects runs once per
        // call.
        _animator.SetBool(_animationSettings.IsFiringId, IsFiring);
        _animator.SetInteger(_animationSettings.deadTypeId, _movementSettings.deadType);
        _animator.SetFloat(_animationSettings.attackSpeed, _animationSettings._attackSpeed);
        _animator.SetFloat(_animationSettings.attackRunSpeed, _animationSettings._attackRunSpeed);
    }

    public virtual bool IsFiring
    {
        get { return isFiring; }
        set { isFiring = value; }
    }

    public virtual void OnMovement()
    {
        // The base copies velocity as it is; the enemy and player overrides treat it as a
        // direction scaled by speedX.
        _rigid.velocity = _movementSettings.velocity;
    }

    public void Flip()
    {
        // Facing is kept only when velocity.x exactly matches the facing side (1 when facing
        // right, -1 when facing left); any other value, zero included, toggles facingRight and
        // mirrors the sprite. Example: facing right with velocity.x = -1 sets facingRight false
        // and turns localScale.x from 1 to -1.
        if (_movementSettings.facingRight)
        {
            if (_movementSettings.velocity.x == Vector2.right.x)
            {
                return;
            }
        }
        else
        {
            if (_movementSettings.velocity.x == Vector2.left.x)
            {
                return;
            }
        }

        _movementSettings.facingRight = !_movementSettings.facingRight;
        Vector3 scale = _transform.localScale;
        scale.x *= -1;
        _transform.localScale = scale;
    }

    public void HitEffect(Vector2 velocity,Vector2 pos)
    {
        GameObject effectBlood = null;
        // The first pool is used while health is above zero and the second once it is not, so the
        // killing hit draws from the other pool.
        if (health>0)
        {
            effectBlood = SceneController.Instance._bloodPool1.getPoolItem();
        }
        else
        {
            effectBlood = SceneController.Instance._bloodPool2.getPoolItem();
        }
        
        effectBlood.transform.position = pos;
        // The effect is mirrored when the hit travels left; a zero or positive x keeps the normal
        // scale.
        if(velocity.x < 0)
        {
            effectBlood.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            effectBlood.transform.localScale = new Vector2(1, 1);
        }
    }
}
