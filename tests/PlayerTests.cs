/*
 * Drives the player through loaded levels and checks walking, jumping, crouching, firing, ammo and
 * medkit drops, samples, hazards, death and score. Each test begins with Play.Level, which clears
 * the world and loads a level from the main menu with the zombie spawner off. Input is given
 * through Game.Touch, Game.Click and Host key presses, and time through Game.Frame. Results are
 * read back from components, UI texts and Host.Sounds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests
{
    [Fact]
    public void WalkingWithTheOnScreenButtonsAndTheArrowKeys()
    {
        // Each direction is held and then released. Two frames after release let the player stop,
        // and the next frames must leave x unchanged to three decimals. localScale.x changes sign
        // to face the way walked.
        Play.Level();
        Transform player = Play.Player.transform;
        Game.Touch("Forward", true);
        Game.Frame(10);
        Assert.True(player.position.x > 0.5f);
        Assert.True(player.localScale.x > 0);
        // Ten frames of walking are expected to have played the first step clip.
        Assert.True(Play.Played("step_1"));
        Game.Touch("Forward", false);
        Game.Frame(2);
        float x = player.position.x;
        Game.Frame(5);
        Assert.Equal(x, player.position.x, 3);

        // Twenty frames of Back must carry the player more than one unit left of the x where it
        // stopped.
        Game.Touch("Back", true);
        Game.Frame(20);
        Assert.True(player.position.x < x - 1);
        Assert.True(player.localScale.x < 0);
        Game.Touch("Back", false);
        Game.Frame(2);
        x = player.position.x;

        // The arrow keys are expected to move and turn the player just as the on-screen buttons
        // do.
        Host.Press(KeyCode.RightArrow);
        Game.Frame(20);
        Assert.True(player.position.x > x);
        Assert.True(player.localScale.x > 0);
        Host.Release(KeyCode.RightArrow);
        Game.Frame(3);
        x = player.position.x;
        Game.Frame(5);
        Assert.Equal(x, player.position.x, 3);
    }

    [Fact]
    public void JumpingOnlyFromTheGround()
    {
        Play.Level();
        var player = Play.Player;
        // A touch pressed and released within the same frame is still expected to start a jump.
        Game.Touch("Jump", true);
        Game.Touch("Jump", false);
        Game.Frame(10);
        Assert.True(player.transform.position.y > 0.5f);
        // Pressing Space again in mid-air must not raise the upward speed: one frame later it is
        // lower than before.
        float speed = player._rigid.velocity.y;
        Host.Press(KeyCode.Space);
        Game.Frame();
        Host.Release(KeyCode.Space);
        Assert.True(player._rigid.velocity.y < speed);
        Game.Frame(60);
        // After sixty frames the player is back at ground height, and so short a fall costs no
        // health.
        Assert.Equal(0, player.transform.position.y, 2);
        Assert.Equal(100, player.Health);

        // Back on the ground, Space starts a jump again.
        Host.Press(KeyCode.Space);
        Game.Frame(5);
        Assert.True(player.transform.position.y > 0.3f);
    }

    [Fact]
    public void LandingFarBelowTheLastGroundKills()
    {
        Play.Level();
        var player = Play.Player;
        // A two-unit ledge on the Ground layer at y 7.5 makes the last ground far above the floor
        // at y 0. Five frames let the player settle on it before jumping and walking off.
        Play.Solid("Ledge", 3, 7.5f, 2, 1, "Ground", Scenes.Ground);
        player.transform.position = new Vector3(3, 8, 0);
        Game.Frame(5);
        Host.Press(KeyCode.Space);
        Game.Frame();
        Game.Touch("Forward", true);
        Game.Frame(120);
        // The drop of about eight units is expected to kill the player on landing.
        Assert.True(player.dead);
    }

    [Fact]
    public void CrouchingWithTheCrawlButton()
    {
        Play.Level();
        var player = Play.Player;
        // Crawl with Forward held must crouch without moving: the box shrinks to 0.8 by 1 and x
        // stays at 0.
        Game.Touch("Crawl", true);
        Game.Touch("Forward", true);
        Game.Frame(5);
        Assert.True(player.IsCrawl);
        Assert.Equal(new Vector2(0.8f, 1), player.GetComponent<BoxCollider2D>().size);
        Assert.Equal(0, player.transform.position.x, 3);
        Game.Touch("Crawl", false);
        Game.Touch("Forward", false);
        Game.Frame(2);
        Assert.False(player.IsCrawl);

        // Inside a no-crawl area the crouch is refused and a comment says why.
        player.NoCrawlArea = true;
        Game.Touch("Crawl", true);
        Game.Frame(2);
        Assert.False(player.IsCrawl);
        Assert.Contains(Object.FindObjectsOfType<CommentController>(), c => c.commentText.text == "Can't crouch here");

        // Crawl pressed five frames into a jump is refused, so crouching needs the ground.
        player.NoCrawlArea = false;
        Game.Touch("Crawl", false);
        Game.Touch("Jump", true);
        Game.Frame(5);
        Game.Touch("Crawl", true);
        Game.Frame(2);
        Assert.False(player.IsCrawl);
    }

    [Fact]
    public void FiringTakesABulletFromThePoolAndTheCartridge()
    {
        Play.Level();
        var player = Play.Player;
        Game.Touch("Attack", true);
        Game.Frame();
        Game.Touch("Attack", false);
        // Single proves that one press fires exactly one bullet. It appears at the weapon's spawn
        // point and moves right. The label drops from 12 to 11 beside the 24 in reserve.
        var bullet = Object.FindObjectsOfType<projectileController>().Single();
        Assert.Equal(player._weapon.bulletSpawn.position, bullet.transform.position);
        Assert.True(bullet._rigid.velocity.x > 0);
        Assert.Equal("11/ 24", Play.Text("AmmoText"));
        Assert.True(Play.Played("shotPistol"));
    }

    [Fact]
    public void AnEmptyCartridgeReloadsAfterTheClip()
    {
        Play.Level();
        var weapon = Play.Player._weapon;
        // With 0 in the cartridge and 30 in reserve, twenty frames of Attack fire nothing. After
        // release, a reload moves 12 across and leaves 30 - 12 = 18.
        weapon.bulletsInCartridge = 0;
        weapon.bulletsInBuffel = 30;
        Game.Touch("Attack", true);
        Game.Frame(20);
        Assert.Equal(0, weapon.bulletsInCartridge);
        Assert.Empty(Object.FindObjectsOfType<projectileController>());
        Game.Touch("Attack", false);
        Game.Frame(10);
        Assert.Equal((12, 18), (weapon.bulletsInCartridge, weapon.bulletsInBuffel));
        Assert.Equal("12/ 18", Play.Text("AmmoText"));
    }

    [Fact]
    public void FiringWithNoAmmoClicksAndShowsTheDropsLeft()
    {
        var scene = Play.Level();
        Game.Click("ChangeWeapon");
        var player = Play.Player;
        player._weapon.bulletsInCartridge = 0;
        player._weapon.bulletsInBuffel = 0;
        // Closing ammo drops keeps a crate from arriving during the thirty frames before Attack is
        // pressed.
        AmmoController.canSpawnAmmo = false;
        Game.Frame(30);
        Game.Touch("Attack", true);
        Game.Frame();
        // An empty weapon does not fire. Instead it plays the empty click and shows the drops-left
        // counter, which reads 2 here.
        Assert.False(player.IsFiring);
        Assert.True(Play.Played("emptyAmmo"));
        Assert.True(scene._missionManager.DropCountScreenText.enabled);
        Assert.Equal("2", Play.Text("DropText"));
        Assert.Empty(Object.FindObjectsOfType<projectileController>());
    }

    [Theory]
    [InlineData(MyPlayerController.WeaponType.pistol, 25)]
    [InlineData(MyPlayerController.WeaponType.shootgun, 60)]
    [InlineData(MyPlayerController.WeaponType.rifle, 20)]
    public void ABulletDealsTheCurrentWeaponsDamage(MyPlayerController.WeaponType weapon, int damage)
    {
        // On level 1 the barrel sits in the bullet's path at x 4, y 1.3 with 100 health. Its
        // health therefore ends at 100 minus the weapon's damage, for example 100 - 60 = 40 for
        // the shotgun.
        var scene = Play.Level(1);
        scene._weaponSystem.ChangeWeaponStuff(weapon);
        var barrel = Play.Barrel(4, 1.3f);
        Play.Player.Attack();
        var bullet = Object.FindObjectsOfType<projectileController>().Single();
        Game.Frame(20);
        Assert.Equal(100 - damage, barrel.health);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.True(Play.Played("ShootInGround"));
        // Once the bullet has hit, two effects are out of the second explode pool.
        Assert.Equal(2, scene._explodePool2.transform.childCount - scene._explodePool2.objectList.Count);
    }

    [Fact]
    public void BulletsOnDeadEndsOtherBulletsAndNothing()
    {
        var scene = Play.Level();
        // A dead end with three hits left loses one to the bullet and plays blockHit.
        var deadEnd = Play.Solid("DeadEnd", 4, 1.3f, tag: "DeadEnd").AddComponent<DeadEndController>();
        deadEnd.hitCount = 3;
        Play.Player.Attack();
        Game.Frame(20);
        Assert.Equal(2, deadEnd.hitCount);
        Assert.True(Play.Played("blockHit"));
        deadEnd.gameObject.SetActive(false);

        // A bullet taken from the pool and left standing sits in the path. The fired bullet must
        // pass it, with both still active after ten frames.
        var still = scene.playerBulletPool.getPlayerBullet();
        still.transform.position = new Vector3(4, 1.3f, 0);
        Play.Player.Attack();
        var moving = Object.FindObjectsOfType<projectileController>().Single(b => b.gameObject != still);
        Game.Frame(10);
        Assert.True(still.activeSelf && moving.gameObject.activeSelf);

        // Having struck nothing, the moving bullet is still expected to be gone within a hundred
        // more frames.
        Game.Frame(100);
        Assert.False(moving.gameObject.activeSelf);
    }

    [Fact]
    public void SwitchingCyclesTheUnlockedWeaponsKeepingTheirAmmo()
    {
        var scene = Play.Level(1);
        var player = Play.Player;
        var change = player._changePlayer;
        // On level 1 the button cycles pistol, rifle, shotgun and back. Each switch changes the
        // animator, the ammo icon and the label.
        Game.Click("ChangeWeapon");
        Assert.Equal(MyPlayerController.WeaponType.rifle, MyPlayerController.weaponType);
        Assert.Equal(Scenes.Rifle, change.currentPlayerType);
        Assert.Equal(Scenes.Rifle._anim, player._animator.runtimeAnimatorController);
        Assert.Equal(Scenes.AmmoRifle, Play.Find<Image>("AmmoImage").sprite);
        Assert.Equal("0/ 30", Play.Text("AmmoText"));
        // The rifle's 5 and 25 must survive two switches away and back, showing 5/ 25, while the
        // pistol returns with its own 12/ 24.
        player._weapon.bulletsInCartridge = 5;
        player._weapon.bulletsInBuffel = 25;

        Game.Click("ChangeWeapon");
        Assert.Equal(MyPlayerController.WeaponType.shootgun, MyPlayerController.weaponType);
        Assert.Equal(Scenes.AmmoShootgun, Play.Find<Image>("AmmoImage").sprite);
        Game.Click("ChangeWeapon");
        Assert.Equal(Scenes.Pistol._anim, player._animator.runtimeAnimatorController);
        Assert.Equal("12/ 24", Play.Text("AmmoText"));
        Game.Click("ChangeWeapon");
        Assert.Equal("5/ 25", Play.Text("AmmoText"));
    }

    [Fact]
    public void TheWeaponPickupIsGivenOnce()
    {
        var scene = Play.Level();
        Assert.Equal("20", Play.Text("AmmoLabel"));
        var player = Play.Player;
        // With the rifle reserve field at 140, walking onto the pickup at x 10 equips the rifle
        // with 150 in reserve.
        scene._weaponSystem.ammoRifleInBuffel = 140;
        player.transform.position = new Vector3(10, 0, 0);
        Game.Frame(2);
        Assert.Equal(MyPlayerController.WeaponType.rifle, MyPlayerController.weaponType);
        Assert.Equal(Scenes.AmmoRifle, Play.Find<Image>("AmmoImage").sprite);
        Assert.Equal(150, player._weapon.bulletsInBuffel);
        // Leaving to x 12 and returning must not give the pickup again, so the lowered 100 stays.
        player._weapon.bulletsInBuffel = 100;
        player.transform.position = new Vector3(12, 0, 0);
        Game.Frame(2);
        player.transform.position = new Vector3(10, 0, 0);
        Game.Frame(2);
        Assert.Equal(100, player._weapon.bulletsInBuffel);
    }

    [Fact]
    public void OutOfAmmoACrateDropsAndItsPickupGivesTheLootBox()
    {
        var scene = Play.Level();
        var player = Play.Player;
        // Emptying both counts is enough to trigger a drop. One frame later a crate is up within
        // three units of the player, the plane sound plays and further ammo drops are closed.
        player._weapon.bulletsInCartridge = 0;
        player._weapon.bulletsInBuffel = 0;
        Game.Frame();
        var crate = scene._lootPool.AmmoParachuteList.Single(c => c.activeSelf);
        Assert.True(Mathf.Abs(crate.transform.position.x - player.transform.position.x) < 3);
        Assert.True(Play.Played("plane"));
        Assert.False(AmmoController.canSpawnAmmo);
        // After 150 frames the crate has come down to about y 0.5.
        Game.Frame(150);
        Assert.Equal(0.5f, crate.transform.position.y, 1);

        // Touching the crate gives 12 rounds, reopens ammo drops and hides its first child.
        player.transform.position = crate.transform.position;
        Game.Frame(3);
        Assert.Equal(12, player._weapon.bulletsInBuffel);
        Assert.True(AmmoController.canSpawnAmmo);
        Assert.False(crate.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void RifleDropsAreCountedAndRunOut()
    {
        var scene = Play.Level();
        Game.Click("ChangeWeapon");
        var player = Play.Player;
        // With the weapon switched and both counts emptied, one drop is counted and the counter
        // shows 1.
        player._weapon.bulletsInBuffel = 0;
        player._weapon.bulletsInCartridge = 0;
        Game.Frame();
        Assert.Equal(1, scene._missionManager.rifleAmmoDropped);
        Assert.Equal("1", Play.Text("DropText"));
        Assert.True(scene._missionManager.DropCountScreenText.enabled);

        // With every crate hidden, the counter set back to 0 and drops reopened, the next frame is
        // expected to raise no crate.
        scene._lootPool.AmmoParachuteList.ForEach(c => c.SetActive(false));
        scene._missionManager.rifleAmmoDropped = 0;
        AmmoController.canSpawnAmmo = true;
        Game.Frame();
        Assert.DoesNotContain(scene._lootPool.AmmoParachuteList, c => c.activeSelf);
    }

    [Fact]
    public void LowHealthDropsAMedkit()
    {
        var scene = Play.Level();
        var player = Play.Player;
        // At 20 health a medkit crate drops. Touching it heals 50, to 70, and reopens health
        // drops.
        player.Health = 20;
        Game.Frame();
        var crate = scene._lootPool.HealthParachuteList.Single(c => c.activeSelf);
        player.transform.position = crate.transform.position;
        Game.Frame(3);
        Assert.Equal(70, player.Health);
        Assert.True(AmmoController.canSpawnHealth);
        Assert.True(Play.Played("TakeHealth"));
    }

    [Fact]
    public void ACrateLeftAloneGoesAndLetsTheNextDrop()
    {
        var scene = Play.Level();
        var player = Play.Player;
        player._weapon.bulletsInCartridge = 0;
        player._weapon.bulletsInBuffel = 0;
        Game.Frame();
        // The 15 * 50 + 10 frames are fifteen seconds plus ten frames at the 20 ms per frame that
        // the fps test expects. A crate left alone that long must go and let a second plane come.
        Game.Frame(15 * 50 + 10);
        Assert.Equal(2, Host.Sounds.Count(c => c == Scenes.Clip("plane")));
    }

    [Fact]
    public void SamplesCountAndTheArrowPointsToTheNearest()
    {
        var scene = Play.Level();
        var player = Play.Player;
        Transform arrow = GameObject.Find("Arrow").transform;
        var samples = GameObject.FindGameObjectsWithTag("VirusSample");
        // At x 6 the player takes the first sample, which disappears, and the text reads 1/2.
        player.transform.position = new Vector3(6, 0, 0);
        Game.Frame(2);
        Assert.Equal("1/2", Play.Text("SampleText"));
        Assert.False(samples[0].activeSelf);
        Assert.True(Play.Played("takeSample"));

        // After 200 frames the arrow's z rotation must match, to whole degrees, the angle of the
        // vector from the second sample to the arrow's world point.
        Game.Frame(200);
        Vector3 direction = Camera.main.ScreenToWorldPoint(arrow.position) - samples[1].transform.position;
        Assert.Equal(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, arrow.rotation.eulerAngles.z, 0);

        // Taking the last sample completes the mission and hides the arrow.
        player.transform.position = samples[1].transform.position;
        Game.Frame(2);
        Assert.Equal("Complete", Play.Text("SampleText"));
        Assert.True(Play.Played("missionComplete"));
        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void ZombieBitesWithinReach()
    {
        var scene = Play.Level();
        var player = Play.Player;
        var zombie = scene._enemyPool.getItem();
        var bite = zombie.GetComponentInChildren<WeaponHandler>();
        // CheckAttackState is called by hand. At five units the bite misses. At one unit it takes
        // EnemyDamage and plays both sounds.
        zombie.transform.position = new Vector3(5, 0, 0);
        Game.Frame();
        bite.CheckAttackState();
        Assert.Equal(100, player.Health);
        zombie.transform.position = new Vector3(1, 0, 0);
        Game.Frame();
        bite.CheckAttackState();
        Assert.Equal(100 - ResourcesController._Instance.EnemyDamage, player.Health);
        Assert.True(Play.Played("bite") && Play.Played("playerDamage"));
    }

    [Fact]
    public void FireRocksAndTheDeadZoneHurt()
    {
        Play.Level();
        var player = Play.Player;
        // Fire costs 5 health on touch, leaving 95. It is then switched off so it adds no further
        // damage.
        var fire = Play.Solid("Fire", 20, 1, tag: "Fire", trigger: true);
        player.transform.position = new Vector3(20, 0, 0);
        Game.Frame(2);
        Assert.Equal(95, player.Health);
        fire.SetActive(false);

        // A rock trigger at the player's spot costs 5 by frame 100 and 5 again 60 frames later,
        // giving 90 then 85.
        Play.Solid("Rock", 0, 1, tag: "Rock", trigger: true);
        player.transform.position = Vector3.zero;
        Game.Frame(100);
        Assert.Equal(90, player.Health);
        Game.Frame(60);
        Assert.Equal(85, player.Health);

        // Entering the dead zone at y -5 kills within one frame.
        Play.Solid("Pit", 30, -5, 10, 1, "DeadZone", trigger: true).AddComponent<DeadZone>();
        player.transform.position = new Vector3(30, -5, 0);
        Game.Frame();
        Assert.True(player.dead);
    }

    [Fact]
    public void ThePlayerDiesOnceAndTheLevelIsLost()
    {
        var scene = Play.Level();
        var player = Play.Player;
        int deaths = 0;
        player.OnDead += () => deaths++;
        // 60 damage from 100 leaves 40. The second 60 kills, and the third must not raise OnDead
        // again, so deaths stays 1.
        player.TakeDamage(60, Vector2.right, Vector2.zero);
        Assert.False(player.dead);
        player.TakeDamage(60, Vector2.right, Vector2.zero);
        player.TakeDamage(60, Vector2.right, Vector2.zero);
        Assert.Equal(1, deaths);
        Assert.False(player.GetComponent<MyPlayerUIController>().enabled);
        Assert.Equal(MyCharacterController.CharacterStates.DEAD, player.currentState);
        // A dead player ignores Forward and stays at x 0, and the lose canvas is on after 120
        // frames.
        Game.Touch("Forward", true);
        Game.Frame(120);
        Assert.Equal(0, player.transform.position.x, 3);
        Assert.True(Play.On("LooseCanvas"));
    }

    [Fact]
    public void ScoreAddsAllButThreeAtOnce()
    {
        var scene = Play.Level();
        // AddScore(10) adds all but 3 at once, giving 7. It then adds one point per frame: 8 after
        // one frame and 10 after three more.
        scene.AddScore(10);
        Assert.Equal(7, scene.Score);
        Game.Frame();
        Assert.Equal(8, scene.Score);
        Game.Frame(3);
        Assert.Equal(10, scene.Score);
    }
}
