/*
 * Drives the zombie and shooter enemies through play scenes frame by frame and checks what can be
 * seen after each stretch of frames. The checks cover spawn positions and the spawn cap, climbing,
 * patrol, chasing, crawling from bullets, rock throwing, hit and death handling, pooling and
 * mission counting. Most tests build a level with Play.Level, place actors with the Play and
 * Scenes helpers, and advance time with Game.Frame. They then assert on positions, velocities,
 * animator state, pool contents, Host.Errors and Host.Sounds. The last test ticks the BT
 * behaviour-tree nodes directly and checks the states and call counts they produce.
 */
using System.Linq;
using BTAI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ZombieTests
{
    /// <summary>
    /// Queried again on every read, so a read after Game.Frame shows zombies spawned or destroyed
    /// since the last one. FindObjectsOfType skips inactive objects, so zombies parked in the pool
    /// are not counted.
    /// </summary>
    static ZombieController[] Alive => Object.FindObjectsOfType<ZombieController>();

    [Fact]
    public void ZombiesSpawnBesideThePlayerUpToTheCap()
    {
        var scene = Play.Level(zombies: true);
        var spawner = scene._enemySpawnController;
        // No zombie may exist during the first 90 frames. The loop below then waits up to 100 more
        // frames for the first one to appear.
        Game.Frame(90);
        Assert.Empty(Alive);
        for (int i = 0; i < 100 && Alive.Length == 0; i++) Game.Frame();
        // Single fails if two zombies appeared in the same frame, so the first spawn must be
        // exactly one zombie.
        Vector3 first = Alive.Single().transform.position;
        Assert.True(Time.time < 2.2f);
        // The first zombie must sit 2 to 4 units off zero on x, on either side, and within 0.05 of
        // 4 or -4 on y.
        Assert.InRange(Mathf.Abs(first.x), 2, 4);
        Assert.InRange(Mathf.Abs(first.y), 3.95f, 4.05f);

        // After 400 more frames the cap is expected to be 3, and after 1500 more it is expected to
        // be 4. At the first check the number of live objects must also match the spawner's own
        // counter.
        Game.Frame(400);
        Assert.Equal(3, spawner.maxEnemyCountAlive);
        Assert.True(Alive.Length <= spawner.maxEnemyCountAlive);
        Assert.Equal(Alive.Length, spawner.enemmyCountAlive);
        Game.Frame(1500);
        Assert.Equal(4, spawner.maxEnemyCountAlive);

        int alive = spawner.enemmyCountAlive;
        // DestroyMe must lower enemmyCountAlive at once, before any further frame runs.
        Alive[0].DestroyMe();
        Assert.Equal(alive - 1, spawner.enemmyCountAlive);

        // With the pool list emptied, the count is expected to stay at or below its value after
        // the destroy for the next 300 frames, and no error may be logged.
        scene._enemyPool.enemyList.Clear();
        Game.Frame(300);
        Assert.True(spawner.enemmyCountAlive <= alive - 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ADisabledSpawnerStops()
    {
        var scene = Play.Level(zombies: true);
        // A disabled spawner component must leave the scene without zombies for 500 frames.
        scene._enemySpawnController.enabled = false;
        Game.Frame(500);
        Assert.Empty(Alive);
    }

    [Fact]
    public void InTheAirZombiesSpawnRightOfTheLastGround()
    {
        var scene = Play.Level();
        // The player is raised to y 5, off the ground. Spawn x is expected to follow
        // lastGroundPosition instead: 10 plus 2 to 4 gives 12 to 14, with y exactly 4 or -4.
        Play.Player.transform.position = new Vector3(0, 5, 0);
        MyPlayerController.lastGroundPosition = new Vector3(10, 0, 0);
        // Twenty draws give the random choice of offset and side a chance to show any value
        // outside the allowed ranges.
        for (int i = 0; i < 20; i++)
        {
            Vector2 pos = scene._enemySpawnController.ChooseSpawnPosition();
            Assert.InRange(pos.x, 12, 14);
            Assert.Contains(pos.y, new[] { 4f, -4f });
        }
    }

    [Fact]
    public void ASpawnedZombieClimbsDownLandsAndPatrols()
    {
        Play.Level();
        // The player is moved to x 30, well away from the zombie, so only the climb and the patrol
        // are exercised.
        Play.Player.transform.position = new Vector3(30, 0, 0);
        var zombie = Play.Zombie(2, 4, climbing: true);
        // Spawn type up matches a zombie placed above the ground. The climb-up test sets down for
        // a zombie placed below.
        zombie._walls._spawnPosType = EnemySpawnController.SpawnPosType.up;
        Game.Frame(50);
        Assert.True(zombie.IsClimbing);
        Assert.True(zombie.transform.position.y < 3.5f);
        // Waits at most 400 frames for the climb to end, plus one frame to land, after which y
        // must be 0 to one decimal place.
        for (int i = 0; i < 400 && zombie.IsClimbing; i++) Game.Frame();
        Game.Frame();
        Assert.Equal(0, zombie.transform.position.y, 1);

        // Tracks the x range over 400 frames, measured from the patrol start point. The zombie
        // must reach between 2.9 and 3.2 units right of the start and come back to less than 2
        // right of it.
        float start = zombie._patroll.StartPoint.x, min = start, max = start;
        for (int i = 0; i < 400; i++)
        {
            Game.Frame();
            min = Mathf.Min(min, zombie.transform.position.x);
            max = Mathf.Max(max, zombie.transform.position.x);
        }
        Assert.True(max > start + 2.9f && max < start + 3.2f);
        Assert.True(min < start + 2);
    }

    [Fact]
    public void AZombieLeavesTheWallOffTheBackground()
    {
        Play.Level();
        // At x -14 the zombie is off the background it could climb, so it must stop climbing
        // within 3 frames.
        var zombie = Play.Zombie(-14, 4, climbing: true);
        Game.Frame(3);
        Assert.False(zombie.IsClimbing);
    }

    [Fact]
    public void AZombieClimbsUpFromBelow()
    {
        Play.Level();
        Play.Player.transform.position = new Vector3(30, 0, 0);
        // Placed 4 units below with spawn type down, the zombie must have climbed up to y 0 and
        // left the wall within 250 frames.
        var zombie = Play.Zombie(2, -4, climbing: true);
        zombie._walls._spawnPosType = EnemySpawnController.SpawnPosType.down;
        Game.Frame(250);
        Assert.False(zombie.IsClimbing);
        Assert.Equal(0, zombie.transform.position.y, 1);
    }

    [Fact]
    public void APlayerInSightIsApproachedAndAttackedInReach()
    {
        Play.Level();
        // Placed at x -6, the zombie must move right and face right within 3 frames. By 250 more
        // frames it must stand still and fire, right of x -1.3, and the player's health must have
        // dropped below 100.
        var zombie = Play.Zombie(-6);
        Game.Frame(3);
        Assert.True(zombie._rigid.velocity.x > 0);
        Assert.True(zombie._movementSettings.facingRight);
        Game.Frame(250);
        Assert.True(zombie.IsFiring);
        Assert.Equal(Vector2.zero, zombie._rigid.velocity);
        Assert.True(zombie.transform.position.x > -1.3f);
        Assert.True(Play.Player.Health < 100);
    }

    [Fact]
    public void AChasingZombieReconsidersFollowingOnY()
    {
        Play.Level();
        var zombie = Play.Zombie(-7.5f);
        // time_to_wait is lowered to 0.3 so that a change of followPlayerOnY is expected within
        // 150 frames. Any flip of the flag counts as a change.
        zombie.time_to_wait = 0.3f;
        int changes = 0;
        // The chained assignment sets the flag to false and starts the tracked value from that
        // same false.
        bool last = zombie.followPlayerOnY = false;
        for (int i = 0; i < 150; i++)
        {
            Game.Frame();
            if (zombie.followPlayerOnY != last) changes++;
            last = zombie.followPlayerOnY;
        }
        Assert.True(changes > 0);
    }

    [Fact]
    public void AZombieThatHasNotMovedStartsClimbing()
    {
        Play.Level();
        // A zombie placed at x 1 must not climb in the first 150 frames. At some frame in the next
        // 110 it must be climbing.
        var zombie = Play.Zombie(1);
        Game.Frame(150);
        Assert.False(zombie.IsClimbing);
        bool climbed = false;
        for (int i = 0; i < 110; i++)
        {
            Game.Frame();
            climbed |= zombie.IsClimbing;
        }
        Assert.True(climbed);
    }

    [Fact]
    public void BulletsNearMakeItCrawlUntilTheyStop()
    {
        var scene = Play.Level();
        // The player is far off at x 30, so the zombie reacts only to the bullet.
        Play.Player.transform.position = new Vector3(30, 0, 0);
        var zombie = Play.Zombie(0);
        Game.Frame(2);
        // A pooled player bullet set at (2, 1), beside the zombie at x 0, must within 30 frames
        // set bulletIsNear. The zombie must also crawl and shrink its collider to 0.8 by 0.8.
        var bullet = scene.playerBulletPool.getPlayerBullet();
        bullet.transform.position = new Vector3(2, 1, 0);
        Game.Frame(30);
        Assert.True(zombie.bulletIsNear);
        Assert.True(zombie._movementSettings.IsCrawling);
        Assert.Equal(new Vector2(0.8f, 0.8f), zombie._collider.size);
        // Handing the bullet back to the pool must clear both bulletIsNear and crawling within 80
        // frames.
        scene.playerBulletPool.TakeBack(bullet);
        Game.Frame(80);
        Assert.False(zombie.bulletIsNear);
        Assert.False(zombie._movementSettings.IsCrawling);
    }

    /// <summary>A zombie stopped at a rock on its right, with the player in sight on its left.</summary>
    static (ZombieController, GameObject) AtARock()
    {
        Play.Level();
        var zombie = Play.Zombie(3);
        // The rock is a trigger tagged Rock at (5, 0.5), two units right of the zombie at x 3. The
        // two frames let the zombie reach it.
        var rock = Play.Solid("Rock", 5, 0.5f, tag: "Rock", trigger: true);
        Game.Frame(2);
        return (zombie, rock);
    }

    [Fact]
    public void ARockNearMakesItStopAndThrow()
    {
        var (zombie, rock) = AtARock();
        // At the rock the zombie halts, the rock object is switched off, and a FirePileParts clone
        // appears at the rock's exact position.
        Assert.Equal(Vector2.zero, zombie._rigid.velocity);
        Assert.False(rock.activeSelf);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "FirePileParts(Clone)" && t.position == new Vector3(5, 0.5f, 0));
        // Thirty frames later the zombie walks left again and rock_is_near is cleared.
        Game.Frame(30);
        Assert.True(zombie._rigid.velocity.x < 0);
        Assert.False(zombie.rock_is_near);
    }

    [Fact]
    public void ADeadEndAboveTurnsItToClimbing()
    {
        Play.Level();
        Play.Player.transform.position = new Vector3(30, 0, 0);
        var zombie = Play.Zombie(0);
        // An object tagged DeadEnd and given a BoxCollider2D above the zombie at x 0 must switch
        // the zombie to climbing, with spawn type up, within 3 frames.
        var block = Scenes.Make("DeadEnd", null, 0, 1.9f, "DeadEnd");
        block.AddComponent<BoxCollider2D>();
        Game.Frame(3);
        Assert.True(zombie.IsClimbing);
        Assert.Equal(EnemySpawnController.SpawnPosType.up, zombie._walls._spawnPosType);
    }

    [Fact]
    public void InItsHitStateTheTreeWaitsThenStartsAfresh()
    {
        var (zombie, _) = AtARock();
        // The rock branch holds the zombie for half a second from its stop at the most.
        float rockWaitEnds = Time.time + 0.5f;
        // Damage of 40 does not kill, but it puts animator layer 4 into HIT on the next frame.
        // While HIT plays, the zombie holds still.
        zombie.TakeDamage(40, Vector2.right, zombie.transform.position);
        Game.Frame();
        Assert.True(zombie._animator.GetCurrentAnimatorStateInfo(4).IsName("HIT"));
        Game.Frame(10);
        Assert.Equal(Vector2.zero, zombie._rigid.velocity);
        while (zombie._animator.GetCurrentAnimatorStateInfo(4).IsName("HIT")) Game.Frame();
        // One extra frame lets the restarted tree act after the animator leaves HIT.
        Game.Frame();
        // The tree is back at its start before the rock branch's wait is over.
        Assert.True(Time.time < rockWaitEnds);
        Assert.True(zombie._rigid.velocity.x < 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABulletKnocksAClimbingZombieOffTheWall()
    {
        Play.Level();
        var zombie = Play.Zombie(3, 0.5f, climbing: true);
        // A kinematic body is not moved by gravity, so only the pistol shot from
        // Play.Player.Attack can take the zombie off the wall.
        zombie._rigid.bodyType = RigidbodyType2D.Kinematic;
        Play.Player.Attack();
        Game.Frame(10);
        Assert.False(zombie.IsClimbing);
        // Health must fall from 100 by exactly PlayerDamagePistol, and within 10 frames no
        // projectileController may be left in the scene.
        Assert.Equal(100 - ResourcesController._Instance.PlayerDamagePistol, zombie.Health);
        Assert.Empty(Object.FindObjectsOfType<projectileController>());
    }

    [Fact]
    public void AKilledZombieCountsBlinksAndGoesBackToThePool()
    {
        var scene = Play.Level();
        var spawner = scene._enemySpawnController;
        // The counter is set to 1 so that DeleteEnemyCount, hooked to OnDeathEvent below, can
        // bring it to 0 when the zombie dies.
        spawner.enemmyCountAlive = 1;
        var zombie = Play.Zombie(20);
        zombie.OnDeathEvent += spawner.DeleteEnemyCount;
        Game.Frame(2);
        // Damage of 150 kills at once. The layer change and the death sound come within the same
        // call, the mission text reads 1/3 one frame later, and the body stays active until 40
        // more frames have passed.
        zombie.TakeDamage(150, Vector2.right, zombie.transform.position);
        Assert.Equal(Scenes.DeadEnemy, zombie.gameObject.layer);
        Assert.True(Play.Played("enemyDeath1") || Play.Played("enemyDeath2"));
        Game.Frame();
        Assert.Equal("1/3", Play.Text("KillZombieText"));
        Assert.True(zombie.gameObject.activeSelf);
        Game.Frame(40);
        Assert.False(zombie.gameObject.activeSelf);
        // Back in the pool, the zombie must have its health reset to 100.
        Assert.Equal(100, zombie.Health);
        Assert.Contains(zombie.gameObject, scene._enemyPool.enemyList);
        Assert.Equal(0, spawner.enemmyCountAlive);

        // With every other entry removed from the pool list, Play.Zombie must hand back this same
        // instance. Placed at y 4 and climbing, it must then move down below 3.9 within 10 frames.
        scene._enemyPool.enemyList.RemoveAll(z => z != zombie.gameObject);
        Assert.Same(zombie, Play.Zombie(20, 4, climbing: true));
        Game.Frame(10);
        Assert.True(zombie.transform.position.y < 3.9f);

        // With killedZombies set to 2, this kill is the third. The text must turn to Complete and
        // the missionComplete sound must play.
        scene._missionManager.killedZombies = 2;
        zombie.TakeDamage(150, Vector2.right, zombie.transform.position);
        Game.Frame();
        Assert.Equal("Complete", Play.Text("KillZombieText"));
        Assert.True(Play.Played("missionComplete"));
    }

    [Fact]
    public void DeadBehaviourStopsTheBodyAndThenItsCollider()
    {
        Play.Level();
        var zombie = Play.Zombie(6);
        Game.Frame(2);
        zombie.TakeDamage(150, Vector2.left, zombie.transform.position);
        Game.Frame();
        // One frame after the kill the body must be stopped while its collider is still on.
        Assert.Equal(Vector2.zero, zombie._rigid.velocity);
        Assert.True(zombie._collider.enabled);
        // Waits out Scenes.DeathClip at Time.fixedStep per frame, rounded down, plus one frame.
        // For example, 1 / 0.25 gives 4, so 5 frames. After that the collider must be off while
        // the object stays active.
        Game.Frame((int)(Scenes.DeathClip / Time.fixedStep) + 1);
        Assert.False(zombie._collider.enabled);
        Assert.True(zombie.gameObject.activeSelf);
    }

    [Fact]
    public void TheShooterEnemyIsSwitchedOnNearTheLivingPlayer()
    {
        Play.Level();
        var enemy = Scenes.Shooter(5);
        var distance = Scenes.Make("Distance").AddComponent<ObjectDistanceController>();
        distance.distance = 10;
        // With the list empty, the shooter must be inactive after a frame. Once added to the list
        // it must switch on near the player, off with the player at x 30, on again at the origin,
        // and off after the player takes 100 damage.
        distance._enemies = new System.Collections.Generic.List<MyEnemyController>();
        Game.Frame();
        Assert.False(enemy.gameObject.activeSelf);
        distance._enemies.Add(enemy);
        Game.Frame(3);
        Assert.True(enemy.gameObject.activeSelf);
        Play.Player.transform.position = new Vector3(30, 0, 0);
        Game.Frame(2);
        Assert.False(enemy.gameObject.activeSelf);
        Play.Player.transform.position = Vector3.zero;
        Game.Frame(2);
        Assert.True(enemy.gameObject.activeSelf);
        Play.Player.TakeDamage(100);
        Game.Frame(2);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheShooterEnemyIsHitAndKilled()
    {
        Play.Level();
        var enemy = Scenes.Shooter(4);
        Game.Frame();
        // No ObjectDistanceController exists here, so the enemy is switched on by hand.
        enemy.gameObject.SetActive(true);
        Game.Frame(2);
        // Damage of 40 sets the HIT bool without killing, so deadType stays 0.
        enemy.TakeDamage(40, Vector2.right, Vector2.zero);
        Assert.True(enemy._animator.GetBool("HIT"));
        Assert.Equal(0, enemy._movementSettings.deadType);
        // A seed on which the player's one-in-two roll to comment on a kill comes up.
        Random.InitState(1);
        // Holding the Attack touch for 60 frames must finish the enemy. It must then be dead with
        // deadType 1, its collider off, its body kinematic and its attack layer weight 0. A "One
        // less" comment must also be shown.
        Game.Touch("Attack", true);
        Game.Frame(60);
        Assert.True(enemy.dead);
        Assert.Equal(1, enemy._movementSettings.deadType);
        Assert.False(enemy._collider.enabled);
        Assert.Equal(RigidbodyType2D.Kinematic, enemy._rigid.bodyType);
        Assert.Equal(0, enemy._animator.GetLayerWeight(enemy.attack_layer_index));
        Assert.Contains(Object.FindObjectsOfType<CommentController>(), c => c.commentText.text == "One less");
        // Damage to a dead enemy leaves its health unchanged, and the enemyDeath clip must have
        // been played exactly once.
        int health = enemy.Health;
        Game.Frame(60);
        enemy.TakeDamage(40, Vector2.right, Vector2.zero);
        Assert.Equal(health, enemy.Health);
        Assert.Single(Host.Sounds, Scenes.Clip("enemyDeath"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheShooterPatrolsThenFacesThePlayerFiresAndReloads()
    {
        Play.Level();
        var enemy = Scenes.Shooter(12);
        // Two trigger patrol points, at x 9 and 15, bound the walk. The loop runs 500 frames, then
        // up to 200 more until the shooter faces left.
        Play.Solid("PatrolLeft", 9, 1, 0.2f, 2, "PatrolPoint", trigger: true);
        Play.Solid("PatrolRight", 15, 1, 0.2f, 2, "PatrolPoint", trigger: true);
        var distance = Scenes.Make("Distance").AddComponent<ObjectDistanceController>();
        distance.distance = 20;
        distance._enemies = new System.Collections.Generic.List<MyEnemyController> { enemy };
        float min = 12, max = 12;
        int turns = 0;
        for (int i = 0; i < 500 || (i < 700 && enemy._movementSettings.facingRight); i++)
        {
            bool facing = enemy._movementSettings.facingRight;
            Game.Frame();
            min = Mathf.Min(min, enemy.transform.position.x);
            max = Mathf.Max(max, enemy.transform.position.x);
            if (facing != enemy._movementSettings.facingRight) turns++;
        }
        // The shooter must come within 0.7 of each patrol point and turn at least three times. It
        // must end facing left, shown as localScale.x -1, with a full cartridge of 3.
        Assert.InRange(min, 9, 9.7f);
        Assert.InRange(max, 14.3f, 15);
        Assert.True(turns >= 3);
        Assert.Equal(-1, enemy.transform.localScale.x);
        Assert.Equal(3, enemy._weapon.bulletsInCartridge);

        // With the player 4 units to its right, the shooter must stop, face right and fire one
        // bullet within 2 frames.
        Play.Player.transform.position = enemy.transform.position + new Vector3(4, 0, 0);
        Game.Frame(2);
        Assert.Equal(0, enemy._rigid.velocity.x);
        Assert.True(enemy._movementSettings.facingRight);
        Assert.Equal(2, enemy._weapon.bulletsInCartridge);
        // By 55 more frames the cartridge must be empty, with reloading on and the attack layer
        // weight at 0. After 50 more frames the reload must be over with 2 bullets in the
        // cartridge.
        Game.Frame(55);
        Assert.Equal(0, enemy._weapon.bulletsInCartridge);
        Assert.True(enemy._weapon.isReloading);
        Assert.Equal(0, enemy._animator.GetLayerWeight(enemy.attack_layer_index));
        Game.Frame(50);
        Assert.False(enemy._weapon.isReloading);
        Assert.Equal(2, enemy._weapon.bulletsInCartridge);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BehaviourTreeBranchesOnTheirOwn()
    {
        var animator = Scenes.Make("Model").AddComponent<Animator>();
        int calls = 0;
        var root = BT.Root();
        var tree = BT.ParallelRoot();
        // The parallel root ticks both children. The sequence calls once, waits 0.1 s, sets and
        // then clears GO, and terminates. The root child adds 10 each time it runs.
        tree.OpenBranch(
            BT.Sequence().OpenBranch(BT.Call(() => calls++), BT.Wait(0.1f), BT.Trigger(animator, "GO"), BT.Trigger(animator, "GO", false), BT.Terminate()),
            root.OpenBranch(BT.Call(() => calls += 10)));
        // The sequence keeps its place at the Wait between ticks, so its Call runs once while the
        // root child adds 10 on both ticks: 1 + 10 + 10 = 21.
        Assert.Equal(BTState.Continue, tree.Tick());
        Assert.Equal(BTState.Continue, tree.Tick());
        Assert.Equal(11 + 10, calls);
        Game.Frame(6);
        // Once the wait has passed, the sequence sets and clears GO and reaches Terminate. The
        // tree then returns Abort without adding 10, and it keeps returning Abort on the next
        // tick.
        Assert.Equal(BTState.Abort, tree.Tick());
        Assert.False(animator.GetBool("GO"));
        Assert.Equal(BTState.Abort, tree.Tick());
        Assert.Equal(21, calls);
        // After Resume, the next tick starts the sequence from its first node, so both Calls run:
        // 21 + 1 + 10 = 32.
        tree.Resume();
        tree.Tick();
        Assert.Equal(32, calls);

        // A Selector with no children returns Failure.
        Assert.Equal(BTState.Failure, BT.Selector().Tick());
        var order = new System.Text.StringBuilder();
        // A Selector built with true is expected to vary the order of its children, so 20 ticks
        // must show all three letters.
        var shuffled = BT.Selector(true).OpenBranch(BT.Call(() => order.Append('a')), BT.Call(() => order.Append('b')), BT.Call(() => order.Append('c')));
        for (int i = 0; i < 20; i++) shuffled.Tick();
        Assert.True(order.ToString().Distinct().Count() == 3);
        // An If whose condition is false fails without running its branch.
        Assert.Equal(BTState.Failure, BT.If(() => false).OpenBranch(BT.Call(() => calls++)).Tick());
        // An If whose condition is true reports Success, and its Call still runs after the failing
        // Condition, taking calls from 32 to 33.
        Assert.Equal(BTState.Success, BT.If(() => true).OpenBranch(BT.Condition(() => false), BT.Call(() => calls++)).Tick());
        Assert.Equal(33, calls);
        bool pass = false;
        // A Sequence whose Condition fails starts again from its first node on the next tick. Its
        // Call therefore runs on both ticks: 33 + 2 = 35.
        var sequence = BT.Sequence().OpenBranch(BT.Call(() => calls++), BT.Condition(() => pass));
        sequence.Tick();
        sequence.Tick();
        Assert.Equal(35, calls);
        // Once an If has entered its branch, it keeps returning Continue while the Wait runs, even
        // after its condition turns false.
        var started = BT.If(() => pass).OpenBranch(BT.Wait(1));
        pass = true;
        started.Tick();
        pass = false;
        Assert.Equal(BTState.Continue, started.Tick());
        // A Root that reaches Terminate runs its Call once and then keeps returning Abort without
        // running it again: 35 + 1 = 36.
        var once = BT.Root().OpenBranch(BT.Call(() => calls++), BT.Terminate());
        Assert.Equal(BTState.Abort, once.Tick());
        Assert.Equal(BTState.Abort, once.Tick());
        Assert.Equal(36, calls);
        // With HIT playing on layer 4, CheckAnimatorState succeeds at once. WaitForAnimatorState
        // on a state that is not playing returns Continue.
        animator.Play("HIT", 4);
        Assert.Equal(BTState.Success, BT.CheckAnimatorState(animator, "HIT", 4).Tick());
        Assert.Equal(BTState.Continue, BT.WaitForAnimatorState(animator, "NONE", 4).Tick());
    }
}
