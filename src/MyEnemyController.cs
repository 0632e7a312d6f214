/*
 * Enemy built on the shared controller, driven by the aiRoot taken from its EnemyBehavior
 * component and ticked each Update before OnAnimate. The public bool methods report conditions
 * such as player in range, ammo left or reload wanted. The void methods change movement settings,
 * collider shape, weapon counters and the attack layer weight. Damage lowers health and picks a
 * death animation variant, but only OnDead sets dead, after firing _deathHandler. Patrol turns
 * pass through the changeDirection flag, which a trigger sets and ChangeCurruntDirection clears.
 */
using UnityEngine;

public class MyEnemyController : MyCharacterController
{
    private BTAI.Parallel aiRoot;
    public float distance;
    public float distnceToBlow;
    public bool dead;
    public bool bulletIsNear;
    public Vector2 previousVelocity;
    public BoxCollider2D _collider;
    public bool changeDirection;
    public int deadId = Animator.StringToHash("DEAD");
    public int hitId = Animator.StringToHash("HIT");
    public delegate void DeathHandler();
    public event DeathHandler _deathHandler;
    [SerializeField]
    public Weapon _weapon;

    [System.Serializable]
    public class Weapon
    {
        public Transform bulletSpawn;
        public float speed;
        /// <summary>
        /// Start and Reload both refill the cartridge to maxBulletsInCartridge in one step; Attack
        /// removes one bullet per call.
        /// </summary>
        public int bulletsInCartridge;
        public int maxBulletsInCartridge;
        public bool isReloading;

        public  void Start()
        {
            bulletsInCartridge = maxBulletsInCartridge;
        }
        public void Reload()
        {
            bulletsInCartridge = maxBulletsInCartridge;
        }
    }
    public override void TakeDamage(int damage)
    {
        if (dead)
        {
            return;
        }

        // aiRoot children are reset on every hit taken while alive, before health changes.
        aiRoot.ResetChildren();
        Health -= damage;
        // Only the hit trigger fires here; this overload never sets dead.
        if (health > 0)
        {
            _animator.SetTrigger(hitId);
        }
    }
    public override void TakeDamage(int damage,Vector2 velocity,Vector2 pos)
    {
        if (dead)
        {
            return;
        }
        aiRoot.ResetChildren();
        Health -= damage;
        if (health>0)
        {
            _animator.SetTrigger(hitId);
        }
        else
        {
            // The variant depends on whether the shot travels against or along the facing
            // direction. Against it (velocity.x = 3 while facing left) gives deadType 1, along it
            // (velocity.x = 3 while facing right) gives 2, and a zero x gives 1.
            if (velocity.x>0 && !_movementSettings.facingRight)
            {
                _movementSettings.deadType = 1;
            }
            else if(velocity.x > 0&& _movementSettings.facingRight)
            {
                _movementSettings.deadType = 2;
            }
            else if(velocity.x <0 && _movementSettings.facingRight)
            {
                _movementSettings.deadType = 1;
            }
            else if(velocity.x <0&&!_movementSettings.facingRight)
            {
                _movementSettings.deadType = 2;
            }
            else
            {
                _movementSettings.deadType = 1;
            }
        }
        // The blood effect plays for every hit taken while alive, the killing one included.
        HitEffect(velocity, pos);
    }
    public override void InitComponents()
    {
        base.InitComponents();
        _collider = GetComponent<BoxCollider2D>();
    }
    private void Start()
    {
        InitComponents();
        // Needs an EnemyBehavior on the same object; InitComponents runs first so the animator and
        // rigidbody are ready.
        aiRoot = GetComponent<EnemyBehavior>().aiRoot;
        // Velocity is a unit direction here; OnMovement scales it by speedX.
        _movementSettings.velocity = Vector2.right;
        _deathHandler += SceneController.Instance._playerController.CommentEnemyDeath;
        // The enemy deactivates itself after setup, so it stays hidden until other code activates
        // it; Unity does not run Start again on reactivation.
        gameObject.SetActive(false);
        _animationSettings._attackSpeed = ResourcesController._Instance.EnemySpeed;
    }
    public virtual void Update()
    {
       aiRoot.Tick();
       OnAnimate();
    }
    public void OnStateChange(CharacterStates newState)
    {

    }
    public void OnStateCycle()
    {

    }
    public void CheckStandPosition()
    {
        // Standing up waits while a bullet is near.
        if(!bulletIsNear && _movementSettings.IsCrawling)
        {
            GetUp();
        }
    }
    public void Crowl()
    {
        _movementSettings.IsCrawling = true;
        _collider.size = _movementSettings.colliderSizeCrawl;
        _collider.offset = _movementSettings.colliderOffsetCrawl;
        // Crawling also stops the enemy; GetUp restores the standing collider but leaves velocity
        // to the next movement step.
        _rigid.velocity = Vector2.zero;
   
    }
    public void GetUp()
    {
        _movementSettings.IsCrawling = false;
        _collider.size = _movementSettings.colliderSizeStandUp;
        _collider.offset = _movementSettings.colliderOffsetStandUp;
    }
    void Patrol()
    {
        IsFiring = false;
    }
    public bool ConditionSet()
    {
        // True when dead, when a bullet is near or when the player is within distance.
        if (dead || bulletIsNear)
        {
            return true;
        }
        if (PlayerDistaneControll())
        {
            return true;
        }
        return false;
    }
    public bool ConditionReload()
    {
        // True means no reload is wanted now: the enemy is dead, still has bullets, or layer 0 is
        // playing the HIT state. It is false only for a living, empty enemy outside HIT.
        if (dead || _weapon.bulletsInCartridge > 0||_animator.GetCurrentAnimatorStateInfo(0).shortNameHash==Animator.StringToHash("HIT"))
        {
            return true;
        }
        else
            return false;
    }
    /// <summary>
    /// Ends a reload that the tree started and waited for: the cartridge is refilled and firing is
    /// allowed again.
    /// </summary>
    public void OnReLoad()
    {
        _weapon.Reload();
        _weapon.isReloading = false;
    }
    public virtual void FlipToThePlayer()
    {
        // The enemy faces right when the player is strictly to the right and left otherwise, so an
        // equal x counts as left. Example: facing right at x = 5 with the player at x = 2 toggles
        // to facing left and mirrors localScale.x.
        if (_movementSettings.facingRight)
        {
            if (SceneController.Instance._playerController.transform.position.x > transform.position.x)
            {
                return;
            }
        }
        else
        {
            if (SceneController.Instance._playerController.transform.position.x <= transform.position.x)
            {
                return;
            }
        }

        _movementSettings.facingRight = !_movementSettings.facingRight;
        Vector3 scale = _transform.localScale;
        scale.x *= -1;
        _transform.localScale = scale;
    }
    public bool IsDead()
    {
        if (Health <= 0)
        {
            return true;
        }
        return false;
    }
    public virtual void OnDead()
    {
        _movementSettings.IsCrawling = false;
        _animator.SetTrigger(deadId);
        _animator.SetLayerWeight(attack_layer_index, 0);
        // A disabled collider and a kinematic body take the enemy out of physics contacts; the
        // collider shape still changes to the crawl size.
        _collider.enabled = false;
        _rigid.velocity = Vector2.zero;
        _rigid.bodyType = RigidbodyType2D.Kinematic;
        _collider.size = _movementSettings.colliderSizeCrawl;
        _collider.offset = _movementSettings.colliderOffsetCrawl;
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.enemyDeath);
        // Subscribers, including the player's CommentEnemyDeath added in Start, run while dead is
        // still false; the null check covers an event with no subscribers.
        if (_deathHandler != null)
        {
            _deathHandler();
        }
        dead = true;
    }
    public override void OnMovement()
    {
        // Example: velocity (-1, 0) and speedX 2 give a rigidbody velocity of (-2, 0).
        _rigid.velocity = _movementSettings.velocity*_movementSettings.speedX;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The flag is raised once and stays up until ChangeCurruntDirection reverses velocity and
        // clears it.
        if (collision.CompareTag("PatrolPoint") && !changeDirection)
        {
            changeDirection = true;  
        }
    }

    public void ChangeCurruntDirection()
    {
        _movementSettings.velocity *= -1;
        changeDirection = false;
    }
    public bool ThereAreAmmo()
    {
        // An empty cartridge or a running reload reports no ammo and also turns firing off, which
        // drops the attack layer weight.
        if (_weapon.bulletsInCartridge <= 0||_weapon.isReloading)
        {
            IsFiring = false;
            return false;
        }
        return true;
    }
    public void OnIdle()
    {
        _rigid.velocity = Vector2.zero;
    }
    public bool PlayerDistaneControll()
    {
        if (dead)
        {
            return false;
        }
        // Squared distances avoid a square root: with distance 5, a player offset of (3, 4) gives
        // 25 <= 25 and counts as in range.
        if ((PlayerPosition.position - transform.position).sqrMagnitude <= distance * distance)
        {
            return true;
        }
        else
        {
            // Leaving the range also stops firing.
            IsFiring = false;
            return false;
        }

    }
    public override void Attack()
    {
       // Removes one bullet; the count is not checked here.
       _weapon.bulletsInCartridge--;
    }
    public override bool IsFiring
    {
        // A DEAD currentState forces the stored flag to false whenever it is read.
        get { if(currentState==CharacterStates.DEAD) { isFiring = false; }
              return isFiring;
        }
        set
        {
            isFiring = value;
            // Firing sets the attack layer weight to 1 and anything else sets it to 0.
            if (isFiring)
            {
                _animator.SetLayerWeight(attack_layer_index, 1);
            }
            else
            {
                _animator.SetLayerWeight(attack_layer_index, 0);
            }
        }
    }

    public void OnAttack()
    {
        // The enemy stands still before firing is turned on.
        _rigid.velocity = Vector2.zero;
        IsFiring = true;
    }
}
