/*
 * Drives a pooled zombie enemy that uses the behaviour tree root taken from ZombieBT. A zombie
 * starts out climbing, without gravity and with a trigger collider, and drops to normal physics
 * when a bullet hits it. It then approaches the player, attacks in range, and can throw a nearby
 * rock. State is shared through the base class's _movementSettings and through timers run by
 * Invoke. OnEnable resets everything for reuse, DestroyMe returns the object to the enemy pool,
 * and OnDisable raises OnDeathEvent and then drops its subscribers.
 */
using System;
using UnityEngine;

public class ZombieController : BaseZombieController, ITrackBullet
{

   public SpriteRenderer _render;
   public MoveOnTheWalls _walls;
   public Patrol _patroll;

    public BTAI.Parallel aiRoot;

    public int InAirLayer;
    public int OnTheGroundLayer;

    public float gravityScale;
    public float distanceToAttack;
    public float distanceToSeePlayer;
    public bool hasSeenPlayer;
    public bool followPlayerOnY;

    public float TimeInFollowPlayer;
    public float TimeToBreakFollowPlayer;
    public bool IsBreakFollow;

    public Vector3 _lastPos;

    public bool IsDeadEnter = false;
    /// <summary>
    /// Update despawns the zombie once it is this far from the player, compared as squared lengths.
    /// </summary>
    public float distanceToDeath;

    public float PlayerIsNearYDistance;
    public bool playerIsNear;
    /// <summary>
    /// _timeToWait builds up while approaching. Each time it passes time_to_wait, it resets and
    /// followPlayerOnY is re-rolled.
    /// </summary>
    public float time_to_wait;
    private float _timeToWait;
  public  CircleCollider2D  _circleCollider2D;

    public BlinkController blink;
    [SerializeField]
    private bool hasMetObstacle;

    public bool canThrow = true;

    public bool rock_is_near;
    public GameObject rock;

    /// <summary>
    /// Raised from OnDisable, so it fires on every deactivation, including DestroyMe, and not only
    /// on death.
    /// </summary>
    public event OnDeathHandler OnDeathEvent;

    /// <summary>
    /// Runs every 2 s through Invoke. If the zombie has not moved since the last check, it is
    /// treated as stuck and set to climbing. The position of each check is kept for the next one.
    /// </summary>
    void CheckLastPos()
    {
        // Returning here also ends the 2 s chain, because the Invoke below is skipped.
        if (IsZombieDead())
        {
            return;
        }
        if (transform.position == _lastPos)
        {
            
            _walls._spawnPosType = EnemySpawnController.SpawnPosType.up;
           
            IsClimbing = true;
           
        }
        _lastPos = transform.position;
        Invoke("CheckLastPos", 2f);
    }
    void Awake()
    {
        InitComponents();
        aiRoot =   GetComponent<ZombieBT>().aiRoot;
        GoClimbing();
        GetAttackType();

        // Attached once in Awake and not in OnEnable, so reusing a pooled zombie does not add it
        // again. It refills Health, then sends the object back to the pool.
        blink._doThings += delegate ()
        {
            Health = 100;
            DestroyMe();
        };
    }

    void Update()
    {
        OnAnimate();

        // Squared lengths avoid a square root. With distanceToDeath 20, the zombie despawns at a
        // squared distance of 400 or more, and only while the player is alive.
        if((PlayerPosition.position-transform.position).sqrMagnitude>=distanceToDeath*distanceToDeath&&SceneController.Instance._playerController.dead==false)
        {
            DestroyMe();
        }
    }

    private void FixedUpdate()
    {
        CheckLayer();
    }

    /// <summary>
    /// A zombie falling while alive and not climbing moves to InAirLayer. A living zombie with a
    /// vertical speed of exactly zero moves to OnTheGroundLayer. A dead one always ends up on layer
    /// 23, the layer TakeDamage and OnDead also set.
    /// </summary>
    void CheckLayer()
    {
        if (_rigid.velocity.y < 0 && gameObject.layer != InAirLayer && IsClimbing == false && !IsZombieDead())
        {
            gameObject.layer = InAirLayer;
        }
        else
        if (gameObject.layer != OnTheGroundLayer && !IsZombieDead())
        {
            if (_rigid.velocity.y == 0)
            {
                gameObject.layer = OnTheGroundLayer;
            }
        }
        else if (IsZombieDead())
        {
            gameObject.layer = 23;
        }

    }

    public bool IsZombieIsClimbing()
    {

        if (_movementSettings.IsClimbing)
        {


            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks both a circle of radius distanceToSeePlayer and a vertical band. With radius 8 and a
    /// band of 2, an offset of (5, 1) gives 26 &lt;= 64 and 1 &lt;= 2, so true; (5, 3) fails on
    /// height. The early return leaves playerIsNear at its last value.
    /// </summary>
    public bool IsPlayerIsNear()
    {
        if(HasMetObstacle)
        {
            return false;
        }
       playerIsNear =  ((PlayerPosition.position - transform.position).sqrMagnitude <= distanceToSeePlayer * distanceToSeePlayer
          && Mathf.Abs(PlayerPosition.position.y - transform.position.y) <= PlayerIsNearYDistance) ;

        return (PlayerPosition.position - transform.position).sqrMagnitude <= distanceToSeePlayer * distanceToSeePlayer
            && Mathf.Abs(PlayerPosition.position.y - transform.position.y) <= PlayerIsNearYDistance;
    }

    /// <summary>
    /// Does nothing unless IsPlayerIsNear holds. Outside attack range, the zombie faces the player,
    /// walks toward them and builds up the follow timers. Inside it, the zombie resets those
    /// timers, stops and attacks, unless the player is in the helicopter; then its velocity is left
    /// as it was.
    /// </summary>
    public void ApproachToPlayer()
    {
        if(!IsPlayerIsNear())
        {
            return;
        }
        if (((PlayerPosition.position - transform.position).sqrMagnitude >= distanceToAttack * distanceToAttack))
        {
            FlipToThePlayer();

            // Direction comes from the sign of localScale.x, which FlipToThePlayer has just set.
            // The new velocity also zeroes vertical speed.
            if (transform.localScale.x < 0)
            {
                _rigid.velocity = _movementSettings.speedX * Vector2.left;
            }
            else
            {
                _rigid.velocity = _movementSettings.speedX * Vector2.right;
            }
            if (_movementSettings.IsCrawling)
            {
                // Crawling overrides the walk velocity. It is scaled by localScale.x, so both the
                // sign and the size of the scale affect it.
                _rigid.velocity = new Vector2(_movementSettings.speedX * _transform.localScale.x * _movementSettings.CrawlSpeedBooster, 0);
            }

            _timeToWait += Time.deltaTime;
            TimeInFollowPlayer += Time.deltaTime;

            if (_timeToWait > time_to_wait)
            {
                _timeToWait = 0;
                ReconsiderFollowPlaerByY();
            }
        }
        else
        {
            if (!SceneController.Instance._playerController.InHelicopter)
            {
                TimeInFollowPlayer = 0;
                IsBreakFollow = false;

                _timeToWait = 0;
                FlipToThePlayer();
                _rigid.velocity = Vector2.zero;
                ZombieAttack();

            }
        }
    }

    public void CallInvokeResetIsBreakFollowPlayer()
    {
        Invoke("ResetIsBreakFollowPlayer", 0.5f);
    }
    public void ResetIsBreakFollowPlayer()
    {
        IsBreakFollow = false;
        TimeInFollowPlayer = 0;
    }

    public void ZombieAttack()
    {
        GetUp();
        IsFiring = true;
    }

    public void GetAttackType()
    {
       _movementSettings. attackType=UnityEngine.Random.Range(1,3);
    }
    /// <summary>
    /// Always turns toward the player and marks them as seen. When canSkip is true, there is a one
    /// in two chance of returning before stopping, screaming and playing the sound.
    /// </summary>
    public void Scream(bool canSkip)
    {
        FlipToThePlayer();
        hasSeenPlayer = true;

            if (UnityEngine.Random.Range(0, 2) == 0&& canSkip)
            {
                return;
            }
            _rigid.velocity = Vector2.zero;
            _animator.SetTrigger(_animationSettings.screamId);

            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.GetEnemyScreamSound());
    }
    /// <summary>
    /// Flips only when the player is on the other side. A player at exactly the same x counts as
    /// left, so a right-facing zombie flips and a left-facing one stays.
    /// </summary>
    public virtual void FlipToThePlayer()
    {
        if (_movementSettings.facingRight)
        {
            if (SceneController.Instance._playerController.transform.position.x > transform.position.x)
            {
                return;
            }
        }
        if (!_movementSettings.facingRight)
        {
            if (SceneController.Instance._playerController.transform.position.x <= transform.position.x)
            {
                return;
            }
        }


        
        _movementSettings.facingRight = !_movementSettings.facingRight;
        Vector3 _scale = _transform.localScale;
        _scale.x *= -1;
        _transform.localScale = _scale;
    }
  
    /// <summary>
    /// The setter reapplies its effects on every assignment, even when the value is unchanged.
    /// Climbing removes gravity, makes the main collider a trigger and turns off the circle
    /// collider. Leaving the climbing state stops the zombie and restores gravityScale and both
    /// colliders.
    /// </summary>
    public bool IsClimbing
    {
        get { return _movementSettings.IsClimbing; }
        set
        {
            _movementSettings.IsClimbing = value;


            if (_movementSettings.IsClimbing)
            {

                _rigid.gravityScale = 0;
                _collider.isTrigger = true;
                _circleCollider2D.enabled = false;
                hasSeenPlayer = false;
                isFiring = false;
            }
            else
            {
                _rigid.velocity = Vector2.zero;
                _rigid.gravityScale = gravityScale;
                _collider.isTrigger = false;
                _circleCollider2D.enabled = true;
                HasMetObstacle = false;
            }
        }
    }

    public void GoClimbing()
    {
        IsClimbing = true;
      
    }
    public void JumpOnTheGround()
    {
        IsClimbing = false;
      
    }

    /// <summary>
    /// Damage to a dead zombie is ignored. A hit that leaves health above zero plays the hit
    /// animation. Otherwise the circle collider is disabled, the layer changes and a death type of
    /// 1 or 2 is rolled. The hit effect and sound play in both cases.
    /// </summary>
    public override void TakeDamage(int damage, Vector2 velocity , Vector2  pos)
    {
        if (IsZombieDead())
        {
            return;
        }
        IsFiring = false;
        Health -= damage;
        if (health > 0)
        {
            _animator.SetTrigger(_animationSettings.hitId);
        }
        else
        {
            _circleCollider2D.enabled = false;

            gameObject.layer = 23;

            _movementSettings.deadType = UnityEngine.Random.Range(1, 3);
        }

        HitEffect( velocity, pos);
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.GetEnemyDeathSound());
    }


    public bool IsZombieDead()
    {
        if (health <= 0)
        {
            return true;
        }
        return false;
    }


    public bool bulletIsNear
    {
        get;
        set;
    }

    /// <summary>
    /// CancelInvoke stops every pending Invoke on this component. That includes the CheckLastPos
    /// chain and the obstacle, throw and follow resets.
    /// </summary>
    public void OnDead()
    {
       
        _animator.SetTrigger(_animationSettings.deadId);
        _rigid.velocity = Vector2.zero;
        gameObject.layer = 23;
        SceneController.Instance._missionManager.IncrementKilledZombies();
        CancelInvoke();
        IsFiring = false;
        blink.DoBlink();
    }

    /// <summary>
    /// Pushes the object to the enemy pool before deactivating it. The deactivation then runs
    /// OnDisable.
    /// </summary>
    public void DestroyMe()
    {
        _rigid.velocity = Vector2.zero;
        SceneController.Instance._enemyPool.PushItem(gameObject);
        IsFiring = false;
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Subscribers are removed right after they are called, so handlers added for one spawn do not
    /// carry over when the pool reuses this zombie.
    /// </summary>
    private void OnDisable()
    {
        
        if(OnDeathEvent!=null)
        {
            OnDeathEvent();
        }
        DeleteHandlers();
    }

    /// <summary>
    /// Range(0, 3) yields 0, 1 or 2, so following on Y is off one time in three.
    /// </summary>
    public void SetfollowPlayerOnY()
    {
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            followPlayerOnY = false;

        }
        else
        {
            followPlayerOnY = true;
        }
    }

    public bool HasMetObstacle { get => hasMetObstacle; set => hasMetObstacle = value; }

    /// <summary>
    /// The direction points from the obstacle to the zombie, so y &lt;= 0 means the zombie is not
    /// above the obstacle's centre. Checking the flag first stops a new 4 s Invoke from being
    /// queued on every physics step of the contact.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("DeadEnd")&&!HasMetObstacle)
        {
            Vector2 direction= (transform.position - other.transform.position).normalized;
            if (direction.y <= 0)
            {
                HasMetObstacle = true;
                IsFiring = false;
                Invoke("SetHasMetObstacleFalse", 4);
            }
        }
    }


    public void SetHasMetObstacleFalse()
    {
        HasMetObstacle = false;
    }
    /// <summary>
    /// Resets a zombie taken from the pool: physics and colliders back on, layer 10 in place of the
    /// death layer, climbing again, a fresh behaviour tree root, new random speeds, no rock, and a
    /// new stuck check.
    /// </summary>
    private void OnEnable()
    {
        _rigid.isKinematic = false;
        _collider.enabled= true;
        _circleCollider2D.enabled = true;
        gameObject.layer = 10;
        GoClimbing();
        IsFiring = false;
        hasSeenPlayer = false;

        GetComponent<ZombieBT>().newRoot();
        ResetIsBreakFollowPlayer();
        SetfollowPlayerOnY();
        _movementSettings.speedX = UnityEngine.Random.Range(ResourcesController._Instance.enemyMinSpeedX,
            ResourcesController._Instance.enemyMaxSpeedX);
        _movementSettings.speedY = UnityEngine.Random.Range(ResourcesController._Instance.enemyMinSpeedY,
            ResourcesController._Instance.enemyMaxSpeedY);
        TimeInFollowPlayer = 0;
        rock = null;
        rock_is_near = false;

        // Cleared after GoClimbing, because only the non-climbing branch of IsClimbing clears it.
        HasMetObstacle = false;
        _lastPos = transform.position;
        Invoke("CheckLastPos", 2f);
    }
    public void ReconsiderFollowPlaerByY()
    {
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            followPlayerOnY = false;

        }
        else
        {
            followPlayerOnY = true;
        }
    }

    public void DeleteHandlers()
    {
        if(OnDeathEvent==null)
        {
            return;
        }
        Delegate[] _invockedEvents = OnDeathEvent.GetInvocationList();

        foreach(Delegate _d in _invockedEvents)
        {
            OnDeathEvent -= _d as OnDeathHandler;
        }
    }

    /// <summary>
    /// Crawl and GetUp swap the box collider between the crawling and standing size and offset
    /// stored in _movementSettings.
    /// </summary>
    public void Crawl()
    {
        _movementSettings.IsCrawling = true;
        _collider.size = _movementSettings.colliderSizeCrawl;
        _collider.offset = _movementSettings.colliderOffsetCrawl;
    }
    public void GetUp()
    {
        _movementSettings.IsCrawling = false;
        _collider.size = _movementSettings.colliderSizeStandUp;
        _collider.offset = _movementSettings.colliderOffsetStandUp;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
       projectileController  _bullet= collision.GetComponent<projectileController>();
       if(_bullet!=null)
        {
           
            // Bullets count here only while the zombie is climbing, when its main collider is a
            // trigger. The hit ends the climbing state and deals damage by the player's current
            // weapon type, or 0 for a type with no case.
            if( IsClimbing)
            {
                IsClimbing = false;
                int _damage = 0;
                switch (MyPlayerController.weaponType)
                {
                    case MyPlayerController.WeaponType.pistol:
                        _damage= ResourcesController._Instance.PlayerDamagePistol ;
                        break;
                    case MyPlayerController.WeaponType.shootgun:
                        _damage = ResourcesController._Instance.PlayerDamageShootGun ;
                        break;
                    case MyPlayerController.WeaponType.rifle:
                        _damage = ResourcesController._Instance.PlayerDamageRifleAuto ;
                        break;
                }
                TakeDamage(_damage, _bullet.velocity,transform.position);
                _bullet.Destroy();
            }
        }

        // A rock is remembered only while this zombie's renderer is visible to a camera.
        if(collision.CompareTag("Rock")&&_render.isVisible)
        {
            rock_is_near = true;
            rock =collision.gameObject;
        }
        if(collision.CompareTag("DeadZone"))
        {
            DestroyMe();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Rock"))
        {
            rock_is_near = false;
            rock = null;
        }
    }

    /// <summary>
    /// Needs a remembered rock and an expired cooldown. It pushes the rock with an impulse of 20
    /// along the unit vector toward the player. rock_is_near is cleared, but the rock reference
    /// stays until the trigger exit.
    /// </summary>
    public void Throw()
    {
        if(rock==null)
        {
            return;
        }

        if(!canThrow)
        {
            return;
        }
        canThrow = false;
        rock_is_near = false;
        Vector2 _realDirection = (PlayerPosition.position - transform.position).normalized;
        rock.GetComponent<Rigidbody2D>().AddForce(_realDirection * 20f, ForceMode2D.Impulse);
        Invoke("SetCanThrowTrue", 1f);

    }

    public void SetCanThrowTrue()
    {
        canThrow = true;
    }

    /// <summary>
    /// Range(0, 5) yields 0 to 4, and only 3 or 4 pass, so it returns true two times in five.
    /// </summary>
    public bool GetDown()
    {
        if (UnityEngine.Random.Range(0, 5) > 2)
        {
            return true;
        }
        return false;
    }
}
