using System.Linq;
using BTAI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ZombieTests
{
    static ZombieController[] Alive => Object.FindObjectsOfType<ZombieController>();

    [Fact]
    public void ZombiesSpawnBesideThePlayerUpToTheCap()
    {
        var scene = Play.Level(zombies: true);
        var spawner = scene._enemySpawnController;
        Game.Frame(90);
        Assert.Empty(Alive);
        for (int i = 0; i < 100 && Alive.Length == 0; i++) Game.Frame();
        Vector3 first = Alive.Single().transform.position;
        Assert.True(Time.time < 2.2f);
        Assert.InRange(Mathf.Abs(first.x), 2, 4);
        Assert.InRange(Mathf.Abs(first.y), 3.95f, 4.05f);

        Game.Frame(400);
        Assert.Equal(3, spawner.maxEnemyCountAlive);
        Assert.True(Alive.Length <= spawner.maxEnemyCountAlive);
        Assert.Equal(Alive.Length, spawner.enemmyCountAlive);
        Game.Frame(1500);
        Assert.Equal(4, spawner.maxEnemyCountAlive);

        int alive = spawner.enemmyCountAlive;
        Alive[0].DestroyMe();
        Assert.Equal(alive - 1, spawner.enemmyCountAlive);

        scene._enemyPool.enemyList.Clear();
        Game.Frame(300);
        Assert.True(spawner.enemmyCountAlive <= alive - 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ADisabledSpawnerStops()
    {
        var scene = Play.Level(zombies: true);
        scene._enemySpawnController.enabled = false;
        Game.Frame(500);
        Assert.Empty(Alive);
    }

    [Fact]
    public void InTheAirZombiesSpawnRightOfTheLastGround()
    {
        var scene = Play.Level();
        Play.Player.transform.position = new Vector3(0, 5, 0);
        MyPlayerController.lastGroundPosition = new Vector3(10, 0, 0);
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
        Play.Player.transform.position = new Vector3(30, 0, 0);
        var zombie = Play.Zombie(2, 4, climbing: true);
        zombie._walls._spawnPosType = EnemySpawnController.SpawnPosType.up;
        Game.Frame(50);
        Assert.True(zombie.IsClimbing);
        Assert.True(zombie.transform.position.y < 3.5f);
        for (int i = 0; i < 400 && zombie.IsClimbing; i++) Game.Frame();
        Game.Frame();
        Assert.Equal(0, zombie.transform.position.y, 1);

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
        var zombie = Play.Zombie(-14, 4, climbing: true);
        Game.Frame(3);
        Assert.False(zombie.IsClimbing);
    }

    [Fact]
    public void AZombieClimbsUpFromBelow()
    {
        Play.Level();
        Play.Player.transform.position = new Vector3(30, 0, 0);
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
        zombie.time_to_wait = 0.3f;
        int changes = 0;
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
        Play.Player.transform.position = new Vector3(30, 0, 0);
        var zombie = Play.Zombie(0);
        Game.Frame(2);
        var bullet = scene.playerBulletPool.getPlayerBullet();
        bullet.transform.position = new Vector3(2, 1, 0);
        Game.Frame(30);
        Assert.True(zombie.bulletIsNear);
        Assert.True(zombie._movementSettings.IsCrawling);
        Assert.Equal(new Vector2(0.8f, 0.8f), zombie._collider.size);
        scene.playerBulletPool.TakeBack(bullet);
        Game.Frame(80);
        Assert.False(zombie.bulletIsNear);
        Assert.False(zombie._movementSettings.IsCrawling);
    }

    [Fact]
    public void ARockNearMakesItStopAndThrow()
    {
        Play.Level();
        var zombie = Play.Zombie(3);
        var rock = Scenes.Make("Rock", null, 5, 0.5f, "Rock");
        rock.AddComponent<BoxCollider2D>().isTrigger = true;
        var body = rock.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        Game.Frame(3);
        Assert.True(zombie.rock_is_near);
        Assert.True(zombie._animator.GetBool("THROW"));
        Assert.Equal(Vector2.zero, zombie._rigid.velocity);
        zombie.Throw();
        Assert.True(body.velocity.x < 0);
        Assert.False(zombie.canThrow);
    }

    [Fact]
    public void ADeadEndAboveTurnsItToClimbing()
    {
        Play.Level();
        Play.Player.transform.position = new Vector3(30, 0, 0);
        var zombie = Play.Zombie(0);
        var block = Scenes.Make("DeadEnd", null, 0, 1.9f, "DeadEnd");
        block.AddComponent<BoxCollider2D>();
        Game.Frame(3);
        Assert.True(zombie.IsClimbing);
        Assert.Equal(EnemySpawnController.SpawnPosType.up, zombie._walls._spawnPosType);
    }

    [Fact]
    public void InItsHitStateTheTreeWaitsThenStartsAfresh()
    {
        Play.Level();
        var zombie = Play.Zombie(-6);
        Game.Frame(2);
        zombie._animator.Play("HIT", 4);
        Game.Frame(20);
        float x = zombie.transform.position.x;
        zombie._animator.Play("NONE", 4);
        Game.Frame(2);
        Assert.True(zombie.transform.position.x > x);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABulletKnocksAClimbingZombieOffTheWall()
    {
        Play.Level();
        var zombie = Play.Zombie(3, 0.5f, climbing: true);
        zombie._rigid.bodyType = RigidbodyType2D.Kinematic;
        Play.Player.Attack();
        Game.Frame(10);
        Assert.False(zombie.IsClimbing);
        Assert.Equal(100 - ResourcesController._Instance.PlayerDamagePistol, zombie.Health);
        Assert.Empty(Object.FindObjectsOfType<projectileController>());
    }

    [Fact]
    public void AKilledZombieCountsBlinksAndGoesBackToThePool()
    {
        var scene = Play.Level();
        var spawner = scene._enemySpawnController;
        spawner.enemmyCountAlive = 1;
        var zombie = Play.Zombie(20);
        zombie.OnDeathEvent += spawner.DeleteEnemyCount;
        Game.Frame(2);
        zombie.TakeDamage(150, Vector2.right, zombie.transform.position);
        Assert.Equal(Scenes.DeadEnemy, zombie.gameObject.layer);
        Assert.True(Play.Played("enemyDeath1") || Play.Played("enemyDeath2"));
        Game.Frame();
        Assert.Equal("1/3", Play.Text("KillZombieText"));
        Assert.True(zombie.gameObject.activeSelf);
        Game.Frame(40);
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal(100, zombie.Health);
        Assert.Contains(zombie.gameObject, scene._enemyPool.enemyList);
        Assert.Equal(0, spawner.enemmyCountAlive);

        scene._enemyPool.enemyList.RemoveAll(z => z != zombie.gameObject);
        Assert.Same(zombie, Play.Zombie(20, 4, climbing: true));
        Game.Frame(10);
        Assert.True(zombie.transform.position.y < 3.9f);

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
        var zombie = Play.Zombie(20);
        zombie._rigid.velocity = Vector2.right;
        var dead = ScriptableObject.CreateInstance<DeadBehaviour>();
        dead.OnStateEnter(zombie._animator, zombie._animator.GetCurrentAnimatorStateInfo(0), 0);
        Assert.Equal(Vector2.zero, zombie._rigid.velocity);
        Assert.True(zombie._collider.enabled);
        dead.OnStateExit(zombie._animator, zombie._animator.GetCurrentAnimatorStateInfo(0), 0);
        Assert.False(zombie._collider.enabled);
    }

    static MyEnemyController Shooter(float x) => Play.Thing<MyEnemyController>("Shooter", x, 0, e =>
    {
        e.gameObject.AddComponent<Rigidbody2D>();
        e.gameObject.AddComponent<BoxCollider2D>();
        e.health = 100;
        e.attack_layer_index = 1;
        e.gameObject.AddComponent<PatrollerBT>();
        Scenes.Make("Model", e.transform).AddComponent<Animator>();
    });

    [Fact]
    public void TheShooterEnemyIsSwitchedOnNearTheLivingPlayer()
    {
        Play.Level();
        var enemy = Shooter(5);
        var distance = Scenes.Make("Distance").AddComponent<ObjectDistanceController>();
        distance.distance = 10;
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
        var enemy = Shooter(5);
        Game.Frame();
        enemy.gameObject.SetActive(true);
        Game.Frame(2);
        enemy.TakeDamage(40, Vector2.right, Vector2.zero);
        Assert.True(enemy._animator.GetBool("HIT"));
        Assert.Equal(0, enemy._movementSettings.deadType);
        enemy._movementSettings.facingRight = true;
        enemy.TakeDamage(80, Vector2.right, Vector2.zero);
        Assert.Equal(2, enemy._movementSettings.deadType);
        Assert.True(enemy.IsDead());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BehaviourTreeBranchesOnTheirOwn()
    {
        var animator = Scenes.Make("Model").AddComponent<Animator>();
        int calls = 0;
        var root = BT.Root();
        var tree = BT.ParallelRoot();
        tree.OpenBranch(
            BT.Sequence().OpenBranch(BT.Call(() => calls++), BT.Wait(0.1f), BT.Trigger(animator, "GO"), BT.Trigger(animator, "GO", false), BT.Terminate()),
            root.OpenBranch(BT.Call(() => calls += 10)));
        Assert.Equal(BTState.Continue, tree.Tick());
        Assert.Equal(BTState.Continue, tree.Tick());
        Assert.Equal(11 + 10, calls);
        Game.Frame(6);
        Assert.Equal(BTState.Abort, tree.Tick());
        Assert.False(animator.GetBool("GO"));
        Assert.Equal(BTState.Abort, tree.Tick());
        Assert.Equal(21, calls);
        tree.Resume();
        tree.Tick();
        Assert.Equal(32, calls);

        Assert.Equal(BTState.Failure, BT.Selector().Tick());
        var order = new System.Text.StringBuilder();
        var shuffled = BT.Selector(true).OpenBranch(BT.Call(() => order.Append('a')), BT.Call(() => order.Append('b')), BT.Call(() => order.Append('c')));
        for (int i = 0; i < 20; i++) shuffled.Tick();
        Assert.True(order.ToString().Distinct().Count() == 3);
        Assert.Equal(BTState.Failure, BT.If(() => false).OpenBranch(BT.Call(() => calls++)).Tick());
        Assert.Equal(BTState.Success, BT.If(() => true).OpenBranch(BT.Condition(() => false), BT.Call(() => calls++)).Tick());
        Assert.Equal(33, calls);
        bool pass = false;
        var sequence = BT.Sequence().OpenBranch(BT.Call(() => calls++), BT.Condition(() => pass));
        sequence.Tick();
        sequence.Tick();
        Assert.Equal(35, calls);
        var started = BT.If(() => pass).OpenBranch(BT.Wait(1));
        pass = true;
        started.Tick();
        pass = false;
        Assert.Equal(BTState.Continue, started.Tick());
        var once = BT.Root().OpenBranch(BT.Call(() => calls++), BT.Terminate());
        Assert.Equal(BTState.Abort, once.Tick());
        Assert.Equal(BTState.Abort, once.Tick());
        Assert.Equal(36, calls);
        animator.Play("HIT", 4);
        Assert.Equal(BTState.Success, BT.CheckAnimatorState(animator, "HIT", 4).Tick());
        Assert.Equal(BTState.Continue, BT.WaitForAnimatorState(animator, "NONE", 4).Tick());
    }
}
