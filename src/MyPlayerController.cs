/*
 * Player character: each Update applies movement and ground state, then animator parameters, then
 * sprite sorting, and each FixedUpdate applies the empty-cartridge rule and extra gravity in the
 * air. Requests come in through SetVelocityX, IsFiring, IsCrawl and OnStateChange, whose code
 * refuses what the current situation does not allow. Ammunition is split between the cartridge and
 * a reserve (bulletsInBuffel); reading IsFiring with an empty cartridge starts the Reload
 * coroutine, which moves reserve bullets into the cartridge. Every health change passes through
 * the Health override, which refreshes the UI and fires OnDead once, running Dead. The static
 * lastGroundPosition and weaponType are shared by every instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyPlayerController : MyCharacterController
{
    /// <summary>
    /// Layer indices that OnMovement gives to this object and circleCollider when it lands or
    /// falls.
    /// </summary>
    public int PlayerOnTheGround;
    public int PlayerInAir;
    public GameObject circleCollider;
    /// <summary>
    /// The lowest vertical speed FixedUpdate allows while airborne.
    /// </summary>
    public float velocityYLimit;
    public ChangePlayer _changePlayer;
    public bool InHelicopter;
    /// <summary>
    /// Position of the last landing or jump take-off; fall damage and the jump sorting layer
    /// measure height from it.
    /// </summary>
    public static Vector3 lastGroundPosition;
    public static WeaponType weaponType;
    public enum WeaponType
    {
        pistol, shootgun, rifle
    }
    public SpriteRenderer _render;
    public float BONUS_GRAV;
    public bool NoCrawlArea;
    private BoxCollider2D _collider;
    public float distToGround;
    public LayerMask groundLayer;
    public CharacterSoundManager _charSound;
    /// <summary>
    /// Cooldown flag for Rock damage, cleared on a hit and set again by SetFireDamageTrue after a
    /// delay.
    /// </summary>
    public bool fireDamage=true;
    public float timeNextShotDelay; 
    public int SpriteLayerOnGround;
    public int SpriteLayerOnJump;
    public bool canShot = true;
    public bool CommentIsShown;
    [SerializeField]
    public  Weapon _weapon;
    public bool dead;
    /// <summary>
    /// Cooldown flag shared by both kinds of comment; SetCommentWasShown clears it two seconds
    /// after a comment appears.
    /// </summary>
    public bool commentWasShown;
    /// <summary>
    /// A landing more than this far, vertically, from lastGroundPosition deals 100 damage.
    /// </summary>
    public float distanceToAltitudeDeath;
    /// <summary>
    /// Height away from lastGroundPosition at which the sprite moves to the jump sorting layer.
    /// </summary>
    public float SpriteRenderOffest;


    [System.Serializable]
    public class Weapon
    {
        public int maxBulletsInCartridge;
        public int bulletsInBuffel;
        /// <summary>
        /// Reserve bullets outside the cartridge, capped by maxBulletsInBuffel when ammo is picked
        /// up.
        /// </summary>
        public int maxBulletsInBuffel;
        public GameObject bullet;
        public Transform bulletSpawn;
        public float  speed;
        public int bulletsInCartridge { get; set; }
        public bool IsReloading;

        public void Start()
        {
            bulletsInCartridge = maxBulletsInCartridge;
        }
    }
    public delegate void OnDeadHandler();
    /// <summary>
    /// Raised by the Health setter once health reaches zero; Start subscribes Dead, and the setter
    /// invokes it without a null check.
    /// </summary>
    public event OnDeadHandler OnDead;


    public void SetNextShotTrue()
    {
        canShot = true;
    }
    private void Start()
    {
        // Set at start so the first landing measures its fall from the spawn point.
        lastGroundPosition = transform.position;
        InitComponents();
        _charSound = GetComponent<CharacterSoundManager>();
        // Fills the cartridge to its maximum; the reserve keeps its inspector value.
        _weapon.Start();
        OnDead += Dead;
        _changePlayer = GetComponent<ChangePlayer>();
        // weaponType is passed by reference, so ChangePlayer can write the shared static value.
        _changePlayer.CheckCurrentAnimator(ref weaponType);

    }
    private void Update()
    {
        // OnMovement runs first because it refreshes IsGrounded, which OnAnimate and
        // CheckSpriteRender then read.
        OnMovement();
        OnAnimate(); 
        CheckSpriteRender();
    }

    public enum PlayerCommentType
    {
        cantcrawl, enemyDeath
    }
    public void GetComment(PlayerCommentType _commentType)
    {
         GameObject _comment =  SceneController.Instance.playerBulletPool.getComment();
        // The pool can return null, and then no comment is shown.
        if (_comment==null)
        {
            return;
        }
        _comment.transform.position = transform.position+new Vector3(0,2,0);
        switch(_commentType)
        {
            case (PlayerCommentType.cantcrawl):
                _comment.GetComponent<CommentController>().commentText.text = "Can't crouch here";
                break;
            case (PlayerCommentType.enemyDeath):
                _comment.GetComponent<CommentController>().commentText.text = ResourcesController._Instance.GetPlayerComment();
                break;
        }
    }
    IEnumerator Reload()
    {
        // With an empty reserve the coroutine ends at once and IsReloading stays false.
        if (_weapon.bulletsInBuffel <= 0)
        {
            yield break;
        }

        // Set before the first yield. StartCoroutine runs up to that point at once, so the
        // IsFiring getter sees the reload and does not start a second one.
        _weapon.IsReloading = true;
        _charSound.PlaySingle(ResourcesController._Instance.reload);
        yield return new WaitForSeconds(ResourcesController._Instance.reload.length);
        // Moves at most one full cartridge from the reserve: with 20 in reserve and a maximum of
        // 8, 8 move and 12 remain; with 5 in reserve, all 5 move.
        int bullets = Mathf.Clamp(_weapon.bulletsInBuffel, 0, _weapon.maxBulletsInCartridge);
        _weapon.bulletsInBuffel -= bullets;
        // Bullets are added to what the cartridge holds rather than setting it to the maximum.
        _weapon.bulletsInCartridge += bullets;
        _weapon.IsReloading = false;
        SceneController.Instance.UpdateUI();
    }

    public void TakeAmmo(int ammo)
    {
        // The reserve is capped: 25 in reserve, 10 picked up and a cap of 30 leave 30.
        int bullets = Mathf.Clamp(_weapon.bulletsInBuffel+ammo, 0, _weapon.maxBulletsInBuffel);
        _weapon.bulletsInBuffel = bullets;
        SceneController.Instance.UpdateUI();
        _charSound.PlaySingle(ResourcesController._Instance.reload);
    }
    public void TakeAmmo(int ammo,WeaponType _weaponType)
    {
        int bullets = 0;
        // Ammo for the weapon in use goes into this reserve. Ammo of another type goes into the
        // matching reserve in SceneController._weaponSystem, capped by that type's
        // maxBulletsInBuffel on ChangePlayer.
        if (weaponType == _weaponType)
        {
            bullets = Mathf.Clamp(_weapon.bulletsInBuffel + ammo, 0, _weapon.maxBulletsInBuffel);
            _weapon.bulletsInBuffel = bullets;
        }
        else
        {
            switch(_weaponType)
            {
                case (WeaponType.pistol):
                    bullets = Mathf.Clamp(SceneController.Instance._weaponSystem.ammoPistolInBuffel + ammo, 0, _changePlayer._PistolType.maxBulletsInBuffel);
                    SceneController.Instance._weaponSystem.ammoPistolInBuffel = bullets;
                    break;
                case (WeaponType.rifle):
                    bullets = Mathf.Clamp(SceneController.Instance._weaponSystem.ammoRifleInBuffel + ammo, 0, _changePlayer._RifleType.maxBulletsInBuffel);
                    SceneController.Instance._weaponSystem.ammoRifleInBuffel = bullets;
                    break;
                case (WeaponType.shootgun):
                    bullets = Mathf.Clamp(SceneController.Instance._weaponSystem.ammoShootgunInBuffel + ammo, 0, _changePlayer._ShootgunType.maxBulletsInBuffel);
                    SceneController.Instance._weaponSystem.ammoShootgunInBuffel = bullets;
                    break;
            }
        }
        SceneController.Instance.UpdateUI();
        _charSound.PlaySingle(ResourcesController._Instance.reload);
    }
    public void TakeHeath(int health)
    {
        // Goes through the Health property, so the UI refresh and death check run; this method
        // applies no cap.
        Health += health;
        SceneController.Instance.UpdateUI();
        _charSound.PlaySingle(ResourcesController._Instance.TakeHealth);
    }
    public override void Attack()
    {
        // Facing left rotates the bullet by -180 degrees around Z and flips the sign of its speed.
        Quaternion rotation = _movementSettings.facingRight ? Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, 0, -180);
        projectileController _projectile = SceneController.Instance.playerBulletPool.getPlayerBullet().GetComponent<projectileController>();
        _projectile.transform.localRotation = rotation;
        // The bullet is placed and given its velocity before ThrowProjectile is called.
        _projectile.transform.position = _weapon.bulletSpawn.position;
        _projectile.velocity = _movementSettings.facingRight ? new Vector2(_weapon.speed, 0) : new Vector2(-_weapon.speed, 0);
        _charSound.PlaySingle(ResourcesController._Instance.GetShotSound());
        _projectile.ThrowProjectile();
        // One bullet per shot; this method does not check the count.
        _weapon.bulletsInCartridge--;
        SceneController.Instance.UpdateUI();
    }
    private void FixedUpdate()
    {
        CheckWeapon();
        // Runs whenever no ground ray hits, rising or falling, so the extra pull also shortens
        // jumps.
        if (!this.IsGrounded()) // falling gravity
        {
            Vector3 velocity = _rigid.velocity;
            // In FixedUpdate, Time.deltaTime returns the fixed step: with BONUS_GRAV 30 and a 0.02
            // s step, vertical speed drops by 0.6 per step.
            velocity.y -= BONUS_GRAV * Time.deltaTime;
            _rigid.velocity = velocity;
            // velocityYLimit acts as a floor, and any lower vertical speed is raised back to it.
            if (_rigid.velocity.y <= velocityYLimit)
            {
                _rigid.velocity = new Vector2(_rigid.velocity.x, velocityYLimit);
            }  
        }
    }
    public override void InitComponents()
    {
        base.InitComponents();
        _collider = GetComponent<BoxCollider2D>();
        _changePlayer = GetComponent<ChangePlayer>();
    }
    public void OnStateChange(CharacterStates newState)
    {
        // Once the state is DEAD no change is accepted, so DEAD is final.
        if (currentState== CharacterStates.DEAD)
        {
            return;
        }
        switch (newState)
        {
            case (CharacterStates.IDLE):
                break;
            case (CharacterStates.RUN):
                break;
            case (CharacterStates.JUMP):
                // A jump only starts from the ground, but currentState still becomes JUMP when the
                // jump is refused.
                if (IsGrounded()) // jump
                {
                    // The take-off height is recorded so the landing measures its fall from here.
                    lastGroundPosition = transform.position;
                    _animator.SetTrigger(_animationSettings.jumpId);
                    // Continuous detection is switched on for the airborne body; nothing in this
                    // class switches it back.
                    _rigid.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
                    // Zeroing vertical speed first makes every impulse give the same jump,
                    // whatever the earlier motion.
                    _rigid.velocity = new Vector2(_rigid.velocity.x, 0f);
                    _rigid.AddForce(new Vector2(0, _movementSettings.speedY), ForceMode2D.Impulse);
                    _charSound.PlaySingle(ResourcesController._Instance.jump);
                }
                break;
            case (CharacterStates.FALLING):
                break;
            case (CharacterStates.HIT):
                break;
            case (CharacterStates.DEAD):
                break;
        }
        currentState = newState;
    }
    public void OnStateCycle()
    {

    }
    public override bool IsFiring
    {
        get
        {
            if (currentState == CharacterStates.DEAD) { isFiring = false; }
            // Reading the property with an empty cartridge and no reload running starts Reload by
            // name, and OnAnimate reads it every frame, so reloads begin without input. The string
            // must match the coroutine's name.
            if (_weapon.bulletsInCartridge <= 0 && !_weapon.IsReloading)
            {
                StartCoroutine("Reload");
            }
            return isFiring;
        }
        set
        {
            // Firing with an empty clip is refused, reloading or not. The empty click and the drop
            // screen only play when no reload is running, firing was requested and the character
            // source is silent, which keeps them from repeating every frame.
            if (_weapon.bulletsInCartridge <= 0)
            {
                if (value && !_weapon.IsReloading && !_charSound.CharacterSource.isPlaying)
                {
                    _charSound.PlaySingle(ResourcesController._Instance.emptyAmmo);
                    if (weaponType != WeaponType.pistol)
                    {
                        SceneController.Instance._missionManager.ShowIco();
                        SceneController.Instance._missionManager.ShowDropScreenOn();
                        SceneController.Instance._missionManager.Invoke("ShowDropScreenOff", 1f);
                    }
                }
                value = false;
            }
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
    public override void TakeDamage(int damage,Vector2 velocity,Vector2 pos)
    {
        // The death variant comes from shot direction against facing: against it gives 1 and along
        // it gives 2. A zero x, as in fall damage, leaves deadType unchanged.
        if (velocity.x > 0 && !_movementSettings.facingRight)
        {
            _movementSettings.deadType = 1;
        }
        else if (velocity.x > 0 && _movementSettings.facingRight)
        {
            _movementSettings.deadType = 2;
        }
        else if (velocity.x < 0 && _movementSettings.facingRight)
        {
            _movementSettings.deadType = 1;
        }
        else if (velocity.x < 0 && !_movementSettings.facingRight)
        {
            _movementSettings.deadType = 2;
        }
        // This overload does not return early when dead. The setter may run Dead, which sets dead,
        // so the killing blow skips the hit trigger and sound.
        Health-=damage;
        if (!dead)
        {
            _animator.SetTrigger(_animationSettings.hitId);
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.playerDamage);
        }
        // The blood effect plays on every call, dead or not.
        HitEffect(velocity, pos);
    }
    public void TakeDamage(int damage,Vector2 velocity)
    {
        if(dead)
        {
            return;
        }
        Health-=damage;
        if (!dead)
        {
            _animator.SetTrigger(_animationSettings.hitId);
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.playerDamage);
        }
        // Without a hit position, the effect appears at the bullet spawn point.
        HitEffect(velocity, _weapon.bulletSpawn.position);
    }
    public override void TakeDamage(int damage)
    {
        if (dead)
        {
            return;
        }
        // Same flow as the overloads above, without a blood effect.
        Health -= damage;
        if (!dead)
        {
            _animator.SetTrigger(_animationSettings.hitId);
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.playerDamage);
        }
    }
    public override int Health
    {
        get => base.Health;
        set
        {
            base.Health = value;
            SceneController.Instance.UpdateUI();
            // The dead flag makes OnDead fire only once: Dead sets it, and later changes only
            // refresh the UI.
            if (health<=0 && !dead)
            {
                OnDead.Invoke();
            }
        }
        
    }
    public void     Dead()
    {
        _animator.SetTrigger(_animationSettings.deadId);
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.enemyDeath);
        _collider.size = _movementSettings.colliderSizeCrawl;
        _collider.offset = _movementSettings.colliderOffsetCrawl;
        // Disabling the UI controller stops input reaching the player.
        GetComponent<MyPlayerUIController>().enabled = false;
        _rigid.velocity = Vector2.zero;
        _movementSettings.velocity = Vector2.zero;
        // dead is set before OnStateChange(DEAD), whose guard checks only currentState, so the
        // change still goes through.
        dead = true;
        OnStateChange(CharacterStates.DEAD);
        _movementSettings.IsCrawling = false;
        // Marked grounded for the animator; OnMovement recomputes it on the next Update.
        _movementSettings.IsGrounded = true;
        _animator.SetTrigger(_animationSettings.deadId);
    }
    public void SetCommentWasShown()
    {
        // Clears the flag, ending the comment cooldown; it runs through Invoke by name.
        commentWasShown = false;
    }
    public bool IsCrawl
    {
        get
        {
            return _movementSettings.IsCrawling;
        }
        set
        {
            // In a NoCrawlArea the request is refused, and the comment shows at most once per two
            // seconds.
            if(NoCrawlArea&& value)
            {
                value = false;
                if(!commentWasShown)
                {
                    Invoke("SetCommentWasShown", 2f);
                    commentWasShown = true;
                    GetComment(PlayerCommentType.cantcrawl);
                }
            }
            // Dead or airborne characters cannot crawl, whatever was requested.
            if (currentState == CharacterStates.DEAD)
            {
                value = false;
            }
            if (!_movementSettings.IsGrounded)
            {
                value = false;
            }
            // The collider shape is rewritten on every set, even when the value is unchanged.
            if (value)
            {
                _collider.size = _movementSettings.colliderSizeCrawl;
                _collider.offset = _movementSettings.colliderOffsetCrawl; 
            }
            else
            {
                _collider.size = _movementSettings.colliderSizeStandUp;
                _collider.offset = _movementSettings.colliderOffsetStandUp;
            }
            _movementSettings.IsCrawling = value;
        }
    }
    public void SetVelocityX(float value)
    {
        // Only the horizontal direction is stored; OnMovement multiplies it by speedX.
        if (_movementSettings.velocity.x != value)
        {
            _movementSettings.velocity.x = value;
        }
          
        // Zero means stop and keeps the current facing; 1 or -1 makes Flip match it.
        if (value != 0)
        {
            Flip();
        }
    }
    public override void OnMovement()
    {
        _movementSettings.IsGrounded = IsGrounded();

        // The layer test limits landing work to the first grounded frame, which changes layers and
        // sorting, checks fall damage and updates lastGroundPosition.
        if (_movementSettings.IsGrounded&& gameObject.layer!=PlayerOnTheGround)
        {
            circleCollider.layer = PlayerOnTheGround;
            gameObject.layer = PlayerOnTheGround;
            _render.sortingLayerID = SpriteLayerOnGround;
            // Example: a take-off at y = 10, a landing at y = 2 and distanceToAltitudeDeath 6 give
            // 8 > 6 and 100 damage; Abs also counts a landing higher up.
            if (Mathf.Abs( transform.position.y - lastGroundPosition.y) > distanceToAltitudeDeath)
            {

                TakeDamage(100, Vector2.zero, _weapon.bulletSpawn.position);
            }
            lastGroundPosition = transform.position;

        }
        else if(_rigid.velocity.y<0)
        {
            // The air layer is set only while falling; a rising body keeps its current layer.
            gameObject.layer = PlayerInAir;
            circleCollider.layer = PlayerInAir;
        }

        Vector2 velocity = _rigid.velocity;
        // Horizontal speed is input direction times speedX; vertical speed stays as physics left
        // it.
        velocity.x = _movementSettings.speedX * _movementSettings.velocity.x; 
        if (IsCrawl)
        {
            // Crawling stops the body on both axes.
            _rigid.velocity = Vector2.zero;
        }

        else
        {
            _rigid.velocity = velocity;
        }
        if (_movementSettings.IsGrounded)
        {
            // Footsteps play while grounded and moving, and only when the effect source is idle,
            // so steps do not overlap.
            if (_rigid.velocity.x != 0 && !(_charSound.CharacterEffectSource.isPlaying))
                _charSound.PlayEffect(ResourcesController._Instance.step_1);
        }
   
    }
    public void CheckSpriteRender()
    {
        if(!_movementSettings.IsGrounded)
        {
            // While airborne, the sprite moves to the jump sorting layer only after getting more
            // than SpriteRenderOffest away from lastGroundPosition.
            if (Mathf.Abs(lastGroundPosition.y - transform.position.y) > SpriteRenderOffest && _render.sortingLayerID!=SpriteLayerOnJump)
            {
                _render.sortingLayerID = SpriteLayerOnJump;
            }
           
        }
        else
        {
            if (_movementSettings.IsGrounded&&_render.sortingLayerID !=SpriteLayerOnGround)
            {
                _render.sortingLayerID = SpriteLayerOnGround;
            }
        }
    }
    public bool IsGrounded()
    {
        // Three rays of length distToGround go along the transform's down direction from the left,
        // center and right of the collider's bottom edge; a hit on groundLayer from any one
        // counts, so one corner over a ledge still stands.
        float bottomBorder = _collider.bounds.min.y;
        float leftBorder = _collider.bounds.min.x;
        float rightBorder = _collider.bounds.max.x;
        float centerBorder = _collider.bounds.center.x;
        if (Physics2D.Raycast(new Vector2(centerBorder, bottomBorder), -_transform.up, distToGround, groundLayer)||
            Physics2D.Raycast(new Vector2(leftBorder, bottomBorder), -_transform.up, distToGround, groundLayer) ||
            Physics2D.Raycast(new Vector2(rightBorder, bottomBorder), -_transform.up, distToGround, groundLayer))
        {
            return true;
        }
        return false;
    }
    public void CheckWeapon()
    {
        // Runs each physics step, so an empty cartridge keeps cancelling firing.
        if (_weapon.bulletsInCartridge<=0)
        {
            IsFiring = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Fire deals 5 on every entry, with no cooldown.
        if(other.CompareTag("Fire"))
        {
            TakeDamage(5);
        }
        // Rock damage shares the fireDamage cooldown: 3 s after entering, 1.5 s while staying.
        if(other.CompareTag("Rock")&&fireDamage)
        {
            TakeDamage(5);
            fireDamage = false;
            Invoke("SetFireDamageTrue", 3f);
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.CompareTag("Rock") && fireDamage)
        {
            TakeDamage(5);
            fireDamage = false;
           Invoke("SetFireDamageTrue",1.5f);
        }
    }
    private void SetFireDamageTrue()
    {
        fireDamage = true;
    }

    public void CommentEnemyDeath()
    {
        if(!commentWasShown)
        {
            // Random.Range with int arguments excludes the upper bound, so this is a one-in-two
            // chance.
            if(Random.Range(0, 2) == 0)
            {
                Invoke("SetCommentWasShown", 2f);
                // Shares the cooldown with the crawl refusal comment.
                commentWasShown = true;
                GetComment(PlayerCommentType.enemyDeath);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Touching Ground while no ray finds ground below and while moving up plays the climb
        // animation.
        if (collision.collider.CompareTag("Ground")&&!IsGrounded())
        {
            if (_rigid.velocity.y > 0)
            {
                _animator.SetTrigger(_animationSettings.climbId);
            }
        }     
    }
}
