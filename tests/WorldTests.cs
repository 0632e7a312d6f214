/*
 * Checks the level's objects and helpers apart from the player: explosives, breakables, platforms,
 * the helicopter and win zone, debris, screen effects, zombie sprite order, small utilities, and
 * the behavior-tree and state-machine classes. Scene tests build objects with Play.Thing or
 * Play.Solid in a level or menu that Play has reset. They step time with Game.Frame and read
 * outcomes from components, pools, Host.Sounds and captured log text. Frame counts are set against
 * each object's delays at the 20 ms per frame that the fps test expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class WorldTests
{
    /// <summary>
    /// Counts the pool's children that are not in its idle list, which gives the objects handed
    /// out. For example, 5 children with 3 listed gives 2.
    /// </summary>
    static int Handed(PoolObject pool) => pool.transform.childCount - pool.objectList.Count;

    /// <summary>What Debug.Log printed while the action ran.</summary>
    static string Logged(Action action)
    {
        // Console.Out is swapped for a StringWriter. The finally block restores the old writer
        // even when an assertion inside the action throws, so later output is not swallowed.
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    [Fact]
    public void ABarrelIsHitThenExplodesOnWhatIsNear()
    {
        var scene = Play.Level();
        var barrel = Play.Barrel(3, 0.5f);
        // The mask sets the Player and Enemy bits, so only objects on those layers are damaged by
        // the blast.
        barrel.radius = 3;
        barrel.damageLayer = (1 << Scenes.Player) | (1 << Scenes.Enemy);
        barrel.entityType = Entity.EntityType.barrel;
        Game.Frame();
        // A hit of 40 from the left leaves 60 health and flips the blood effect to face x -1.
        barrel.TakeDamage(40, Vector2.left, new Vector2(3, 1));
        Assert.Equal(60, barrel.health);
        Assert.Equal(-1, scene._explodePool2.GetComponentInChildren<BloodController>().transform.localScale.x);

        // Zombies at x 5 and x 20 test the 3-unit radius around the barrel at x 3: the near one is
        // hurt and the far one keeps 100.
        var near = Play.Zombie(5);
        var far = Play.Zombie(20);
        Game.Frame();
        Transform camera = Camera.main.transform;
        Vector3 start = camera.localPosition;
        // A further 100 damage exceeds the remaining 60, so the barrel blows. It goes inactive,
        // the player loses granadeDamage, and one explosion leaves the first pool.
        barrel.TakeDamage(100, Vector2.right, Vector2.zero);
        Assert.False(barrel.gameObject.activeSelf);
        Assert.Equal(100 - ResourcesController._Instance.granadeDamage, Play.Player.Health);
        Assert.True(near.Health < 100);
        Assert.Equal(100, far.Health);
        Assert.Equal(1, Handed(scene._explodePool1));
        // The camera is displaced on the next frame and back at its start within thirty more.
        Game.Frame();
        Assert.NotEqual(start, camera.localPosition);
        Game.Frame(30);
        Assert.Equal(start, camera.localPosition);
    }

    /// <summary>
    /// Builds a mine with a trigger box that damages only the Player layer within a radius of 2.
    /// </summary>
    static MineController Mine(float x) => Play.Thing<MineController>("Mine", x, 0.3f, m =>
    {
        m.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        m.radius = 2;
        m.damageLayer = 1 << Scenes.Player;
        m.entityType = Entity.EntityType.mine;
    });

    [Fact]
    public void AMineBlowsOnceOnTouchOrDamage()
    {
        var scene = Play.Level();
        // Walking onto the mine sets it off. A later hit on the spent mine adds no second
        // explosion.
        var mine = Mine(20);
        Play.Player.transform.position = new Vector3(20, 0, 0);
        Game.Frame(2);
        Assert.False(mine.gameObject.activeSelf);
        Assert.Equal(100 - ResourcesController._Instance.granadeDamage, Play.Player.Health);
        mine.TakeDamage(1, Vector2.right, Vector2.zero);
        Assert.Equal(1, Handed(scene._explodePool1));

        // A second mine hit twice blows only once, bringing the explosions out to 2.
        var other = Mine(40);
        other.TakeDamage(1, Vector2.right, Vector2.zero);
        other.TakeDamage(1, Vector2.right, Vector2.zero);
        Assert.False(other.gameObject.activeSelf);
        Assert.Equal(2, Handed(scene._explodePool1));
    }

    /// <summary>
    /// Builds a grenade with a 2 s fuse that changes layer after 0.5 s. The two layer numbers are
    /// only compared with each other.
    /// </summary>
    static GranadeController Granade() => Play.Thing<GranadeController>("Granade", 30, 3, g =>
    {
        g._blowTime = 2;
        g._delayTime = 0.5f;
        g.LayerActive = 15;
        g.LayerDeactive = 16;
        g.radius = 1;
    });

    [Fact]
    public void AGrenadeBlowsAfterItsTimeOrWhenHitOnce()
    {
        var scene = Play.Level();
        var granade = Granade();
        // The grenade starts on LayerDeactive and is on LayerActive after 30 frames, which is 0.6
        // s.
        Assert.Equal(granade.LayerDeactive, granade.gameObject.layer);
        Game.Frame(30);
        Assert.Equal(granade.LayerActive, granade.gameObject.layer);
        // One hit blows it at once. Its explosion is back in the pool within 30 frames, and none
        // is taken out over the following 80.
        granade.TakeDamage(1, Vector2.right, Vector2.zero);
        Assert.False(granade.gameObject.activeSelf);
        Assert.Equal(1, Handed(scene._explodePool1));
        Game.Frame(30);
        for (int i = 0; i < 80; i++)
        {
            Game.Frame();
            Assert.Equal(0, Handed(scene._explodePool1));
        }

        // Left alone, a new grenade is still present at 90 frames (1.8 s) and gone by 110 frames
        // (2.2 s), having worked on its 2 s fuse.
        granade = Granade();
        Game.Frame(90);
        Assert.True(granade.gameObject.activeSelf);
        Game.Frame(20);
        Assert.False(granade.gameObject.activeSelf);
        Assert.True(granade.worked);
    }

    [Fact]
    public void WindowsBreakOnTheFirstHitOnly()
    {
        Play.Level();
        var windows = new List<GameObject> { Scenes.Make("Crack1"), Scenes.Make("Crack2") };
        // The house starts with its crack sprites off. Two hits turn them on but play the break
        // sound only once.
        var house = Play.Thing<EnvironmentDamageController>("House", 10, 2, h => h.windowsSprites = windows);
        Game.Frame();
        Assert.DoesNotContain(windows, w => w.activeSelf);
        house.TakeDamage(10, Vector2.right, Vector2.zero);
        house.TakeDamage(10, Vector2.right, Vector2.zero);
        Assert.All(windows, w => Assert.True(w.activeSelf));
        Assert.Single(Host.Sounds, Scenes.Clip("BreakWindows"));
    }

    [Fact]
    public void ATrapBreaksOnceAfterItsTime()
    {
        Play.Level();
        // The parts are given to effect, block and Grate in that order, and the effect starts off.
        var parts = new[] { Scenes.Make("Effect"), Scenes.Make("Block"), Scenes.Make("Grate") };
        parts[0].SetActive(false);
        var trap = Play.Thing<TrapController>("Trap", 20, 0.5f, t =>
        {
            t._collider = t.gameObject.AddComponent<CapsuleCollider2D>();
            t._collider.isTrigger = true;
            (t.effect, t.block, t.Grate) = (parts[0], parts[1], parts[2]);
            t.time_to_broke = 1;
        });
        // Standing on the trap plays blockHit within 40 frames while the block stays. By 60
        // frames, 1.2 s against a 1 s time, the effect is on, the block and grate are off, the
        // collider is disabled and the smash has played.
        Play.Player.transform.position = new Vector3(20, 0, 0);
        Game.Frame(40);
        Assert.True(Play.Played("blockHit"));
        Assert.True(parts[1].activeSelf);
        Game.Frame(20);
        Assert.Equal(new[] { true, false, false }, parts.Select(p => p.activeSelf));
        Assert.False(trap._collider.enabled);
        Assert.True(Play.Played("blockSmash"));
        // Leaving, re-enabling the collider and stepping back on must not play blockHit a second
        // time.
        Play.Player.transform.position = new Vector3(25, 0, 0);
        Game.Frame(2);
        trap._collider.enabled = true;
        Play.Player.transform.position = new Vector3(20, 0, 0);
        Game.Frame(2);
        Assert.Single(Host.Sounds, Scenes.Clip("blockHit"));
    }

    [Fact]
    public void ADeadEndBreaksAtItsLastHit()
    {
        var scene = Play.Level();
        var deadEnd = Play.Solid("DeadEnd", 10, 3, tag: "DeadEnd").AddComponent<DeadEndController>();
        // With 2 hits left, the first hit keeps the dead end and the second breaks it. Breaking
        // takes one block-parts object from the pool and places it at 10, 3.
        deadEnd.hitCount = 2;
        deadEnd.TakeDamage();
        Assert.True(deadEnd.gameObject.activeSelf);
        deadEnd.TakeDamage();
        Assert.False(deadEnd.gameObject.activeSelf);
        Assert.True(Play.Played("blockHit") && Play.Played("blockSmash"));
        Assert.Equal(1, Handed(scene._blockPartsPool));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "BlockParts(Clone)" && t.gameObject.activeSelf && t.position == new Vector3(10, 3, 0));
    }

    [Fact]
    public void APlatformIsSolidOnlyFromAbove()
    {
        Play.Level();
        // The platform has two boxes on one object. A 4 by 2 trigger marks the area, and a
        // 0.2-thick box is the solid top handed to PlatformController.
        var platform = Scenes.Make("Platform", null, 5, 3);
        var trigger = platform.AddComponent<BoxCollider2D>();
        trigger.size = new Vector2(4, 2);
        trigger.isTrigger = true;
        var top = platform.AddComponent<BoxCollider2D>();
        top.size = new Vector2(4, 0.2f);
        platform.AddComponent<PlatformController>().col = top;
        var player = Play.Player;
        Game.Frame();

        // Jumping up from beneath turns the top off, so the player passes through and falls back
        // to y 0.
        player.transform.position = new Vector3(5, 0, 0);
        Game.Frame();
        Host.Press(KeyCode.Space);
        Game.Frame(10);
        Host.Release(KeyCode.Space);
        Assert.False(top.enabled);
        Game.Frame(60);
        Assert.Equal(0, player.transform.position.y, 1);

        // Dropped from y 6, the player finds the top on and rests at 3.1, which is the platform's
        // centre 3 plus half the 0.2 thickness.
        player.transform.position = new Vector3(5, 6, 0);
        Game.Frame(60);
        Assert.True(top.enabled);
        Assert.Equal(3.1f, player.transform.position.y, 1);
        // Leaving the area turns the top off again.
        player.transform.position = new Vector3(15, 0, 0);
        Game.Frame(2);
        Assert.False(top.enabled);
    }

    [Fact]
    public void TheHelicopterWakesWhenSeenAndFliesOffWithTheGoalsDone()
    {
        var scene = Play.Level();
        var heli = Object.FindObjectOfType<HelicopterController>();
        var audio = heli.GetComponent<AudioSource>();
        var wind = GameObject.Find("Wind").GetComponent<BoxCollider2D>();
        var spawner = scene._enemySpawnController;
        float maxDelay = spawner.maxDelay;
        var player = Play.Player;
        // At x 30 the helicopter is seen. Wind and looping rotor sound start, the spawner's alive
        // limit rises to its scene limit, and its max delay halves.
        player.transform.position = new Vector3(30, 0, 0);
        Game.Frame();
        Assert.True(wind.enabled && audio.isPlaying && audio.loop);
        Assert.Equal(Scenes.Clip("helicopterSound"), audio.clip);
        Assert.Equal(spawner.enemyLimitInScene, spawner.maxEnemyCountAlive);
        Assert.Equal(maxDelay / 2, spawner.maxDelay);
        // Leaving stops the wind and the sound. Returning must not halve the delay a second time.
        player.transform.position = new Vector3(0, 0, 0);
        Game.Frame();
        Assert.False(wind.enabled || audio.isPlaying);
        player.transform.position = new Vector3(30, 0, 0);
        Game.Frame();
        Assert.Equal(maxDelay / 2, spawner.maxDelay);

        // At x 40 with the goals undone, a comment starting Not yet appears. Returning after ten
        // frames adds no second comment.
        player.transform.position = new Vector3(40, 0, 0);
        Game.Frame(2);
        Assert.Contains(Object.FindObjectsOfType<CommentController>(), c => c.commentText.text.StartsWith("Not yet"));
        player.transform.position = new Vector3(30, 0, 0);
        Game.Frame(10);
        player.transform.position = new Vector3(40, 0, 0);
        Game.Frame(2);
        Assert.Single(Object.FindObjectsOfType<CommentController>());

        // With both mission flags set, the prompt appears within 100 frames. Boarding hides the
        // player, parents it to the helicopter's first child and plays the win sound, and the win
        // canvas follows 100 frames later.
        scene._missionManager.ZombieMissionCompleted = scene._missionManager.ExapleMissionCompleted = true;
        Game.Frame(100);
        Assert.Contains(Object.FindObjectsOfType<CommentController>(), c => c.commentText.text == "Jump to the chopper!");
        player.transform.position = new Vector3(30, 0, 0);
        Game.Frame();
        player.transform.position = new Vector3(40, 0, 0);
        Game.Frame(2);
        Assert.True(player.InHelicopter);
        Assert.False(player.gameObject.activeSelf);
        Assert.Same(heli.transform.GetChild(0), player.transform.parent);
        Assert.True(Play.Played("winSound"));
        Assert.False(Play.On("WinCanvas"));
        Game.Frame(100);
        Assert.True(Play.On("WinCanvas"));
    }

    [Fact]
    public void TheWinZoneWinsTheLevel()
    {
        Play.Level();
        // A trigger carrying WinZoneController wins the level as soon as the player enters it.
        Play.Solid("WinZone", 20, 1, trigger: true).AddComponent<WinZoneController>();
        Play.Player.transform.position = new Vector3(20, 0, 0);
        Game.Frame(2);
        Assert.True(Play.On("WinCanvas"));
    }

    [Fact]
    public void DebrisBurstsDriftAndGoBackOnlyOutOfSight()
    {
        var scene = Play.Level();
        var pool = scene._garbagePool;
        // Seeding 3, drawing once and seeding again gives the test the burst size the manager is
        // expected to draw first. Integer Random.Range excludes its maximum, so the size is 1 to
        // 9.
        Random.InitState(3);
        int size = Random.Range(1, 10);
        Random.InitState(3);
        var manager = Play.Thing<GarbageManager>("Debris", 3, 3, m => { m.radius = 2; m.MinCount = 1; m.MaxCount = 10; m.timeToRepeat = 2; });
        Game.Frame();
        var items = Object.FindObjectsOfType<GarbageController>();
        Assert.Equal(size, items.Length);
        // Each piece must lie within the radius of 2 around 3, 3 (with 0.01 slack), be parented to
        // the pool, and have its scale, sorting layer and speed in the checked ranges.
        foreach (var item in items)
        {
            Assert.True((item.transform.position - new Vector3(3, 3, 0)).magnitude <= 2.01f);
            Assert.Same(pool.transform, item.transform.parent);
            Assert.InRange(item.transform.localScale.x, 0.3f, 1.8f);
            Assert.Contains(item._render.sortingLayerName, new[] { "Front", "Back" });
            Assert.InRange(item._ridget.velocity.magnitude, 0.2f, 0.34f);
        }
        // There is no new burst within 80 frames. By 110 frames, 2.2 s against the 2 s repeat,
        // another burst has appeared.
        Game.Frame(80);
        Assert.Equal(size, Object.FindObjectsOfType<GarbageController>().Length);
        Game.Frame(30);
        Assert.True(Object.FindObjectsOfType<GarbageController>().Length > size);
        // Pieces stay out while the player is near. With the player at x 60, they are pooled and
        // inactive within 90 frames.
        Game.Frame(60);
        Assert.All(items, i => Assert.True(i.gameObject.activeSelf));
        Play.Player.transform.position = new Vector3(60, 0, 0);
        Game.Frame(90);
        Assert.All(items, i => Assert.Contains(i.gameObject, pool.objectList));
        Assert.All(items, i => Assert.False(i.gameObject.activeSelf));

        Play.Player.transform.position = Vector3.zero;
        // A trigger tagged Helicopter over the debris pushes every piece to a speed of at least 1.
        var wind = Play.Solid("Wind", 3, 3, 6, 6, "Helicopter", trigger: true);
        Game.Frame(2);
        Assert.All(Object.FindObjectsOfType<GarbageController>(), i => Assert.True(i._ridget.velocity.magnitude >= 1));

        // Debris back in the pool no longer changes its direction.
        Object.Destroy(manager.gameObject);
        Object.Destroy(wind);
        Play.Player.transform.position = new Vector3(60, 0, 0);
        Game.Frame(250);
        // After 250 frames away, the pooled pieces' velocities are recorded and compared again 150
        // frames later.
        var pooled = pool.objectList.Select(i => i.GetComponent<GarbageController>()._ridget).ToList();
        var velocities = pooled.Select(b => b.velocity).ToList();
        Game.Frame(150);
        Assert.Equal(velocities, pooled.Select(b => b.velocity));
    }

    [Fact]
    public void LanesSpawnOnTheirDelayAndMoveDownUntilTheyHide()
    {
        Play.Level();
        var spawn = Scenes.Make("LaneSpawn", null, 2, 5);
        // Four lanes each hide 0.7 s after showing and move down at speed 2. The effect shows an
        // inactive lane at the spawn point every 0.5 s.
        var lanes = Enumerable.Range(0, 4).Select(i => Play.Thing<ScreenLane>("Lane", 0, 0, l => { l.delay = 0.7f; l.speed = 2; }).gameObject).ToList();
        lanes.ForEach(l => l.SetActive(false));
        Play.Thing<ScreenEffect>("Lanes", 0, 0, e => { e.lanetList = lanes; e.delay = 0.5f; e.spawnPos = spawn.transform; });
        // One frame in, a single lane sits at the spawn height of 5. At 27 frames (0.54 s) a
        // second lane shows, and the first has fallen more than 0.9, about 2 × 0.54 = 1.08.
        Game.Frame();
        Assert.Single(lanes, l => l.activeSelf);
        Assert.InRange(lanes[0].transform.position.y, 4.9f, 5);
        Game.Frame(26);
        Assert.Equal(2, lanes.Count(l => l.activeSelf));
        Assert.True(lanes[0].transform.position.y < 4.1f);
        // By 42 frames, 0.84 s, the first lane has hidden.
        Game.Frame(15);
        Assert.False(lanes[0].activeSelf);

        // A tick with every lane active spawns none, and later ticks go on.
        var lane = Play.Thing<ScreenLane>("Lane", 0, 0, l => { l.delay = 0.7f; }).gameObject;
        lane.SetActive(false);
        Play.Thing<ScreenEffect>("Lanes", 0, 0, e => { e.lanetList = new List<GameObject> { lane }; e.delay = 0.5f; e.spawnPos = spawn.transform; });
        // The lone lane is off at 40 frames (0.8 s) and on again by 55 frames (1.1 s), and
        // Host.Errors stays empty throughout.
        Game.Frame(40);
        Assert.False(lane.activeSelf);
        Game.Frame(15);
        Assert.True(lane.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShakeAndMenuTextAlternate()
    {
        Play.Menu();
        // Both effects use a 0.1 s delay, which is five frames. The shake starts offset by 0.5 in
        // x and the text starts as Tap, and both switch back after six frames and again after six
        // more.
        var shake = Play.Thing<ShakeEffect>("Shake", 1, 1, e => { e.delay = 0.1f; e.offset = new Vector3(0.5f, 0, 0); });
        var text = Scenes.Make("Title").AddComponent<Text>();
        Play.Thing<MenuTextEffect>("Blink", 0, 0, e => { e._text = text; e.delay = 0.1f; e.message = "Tap"; e.message_blink = ""; });
        Game.Frame();
        Assert.Equal(new Vector3(1.5f, 1, 0), shake.transform.position);
        Assert.Equal("Tap", text.text);
        Game.Frame(6);
        Assert.Equal(new Vector3(1, 1, 0), shake.transform.position);
        Assert.Equal("", text.text);
        Game.Frame(6);
        Assert.Equal(new Vector3(1.5f, 1, 0), shake.transform.position);
        Assert.Equal("Tap", text.text);
    }

    [Fact]
    public void CommentsAndTextsHide()
    {
        var scene = Play.Level();
        // A comment taken from the bullet pool is still up at 90 frames and hidden by 110.
        var comment = scene.playerBulletPool.getComment();
        Game.Frame(90);
        Assert.True(comment.activeSelf);
        Game.Frame(20);
        Assert.False(comment.activeSelf);
        var text = Scenes.Make("Hint").AddComponent<TextController>();
        // DisableObject hides the text object at once.
        text.DisableObject();
        Assert.False(text.gameObject.activeSelf);
    }

    [Fact]
    public void AClimbingZombiesSpriteOrderFollowsTheWall()
    {
        Play.Level();
        var zombie = Play.Zombie(20);
        // The behavior tree is switched off so it does not move the zombie while the test sets its
        // state by hand.
        zombie.GetComponent<ZombieBT>().enabled = false;
        var order = zombie.GetComponent<SprireOrderController>();
        var render = order._render;
        Game.Frame();
        Assert.Equal(order.SortingLayerOnGround, render.sortingLayerID);
        // Climbing upward toward a wall target below uses the wall layer. Moving down at -4.5 uses
        // the ground layer again.
        zombie.IsClimbing = true;
        zombie._walls._targetPosition = new Vector2(20, -5);
        zombie._rigid.velocity = Vector2.up;
        Game.Frame();
        Assert.Equal(order.SortingLayerOnWall, render.sortingLayerID);
        zombie.transform.position = new Vector3(20, -4.5f, 0);
        zombie._rigid.velocity = Vector2.down;
        Game.Frame();
        Assert.Equal(order.SortingLayerOnGround, render.sortingLayerID);
    }

    [Fact]
    public void FpsThrowerAndPlayerPosition()
    {
        Play.Level();
        Scenes.Make("Fps").AddComponent<fps>();
        // After 300 frames the fps counter's label reads 20 ms, 50 fps.
        Game.Frame(300);
        Assert.Contains("20.0 ms (50 fps)", Host.Labels);

        var rock = Scenes.Make("Rock", null, 9, 9).AddComponent<Rigidbody2D>();
        var thrower = Play.Thing<abletothrow>("Thrower", 6, 0, t => { t.go = rock.gameObject; t.speed = 5; });
        // Throw places the rock at the thrower's 6, 0 and sends it left at speed 5.
        thrower.Throw();
        Assert.Equal(new Vector3(6, 0, 0), rock.transform.position);
        Assert.True(rock.velocity == new Vector2(-5, 0));

        // PlayerPosition.position follows the player within one frame.
        Play.Player.transform.position = new Vector3(12, 0, 0);
        Game.Frame();
        Assert.True(PlayerPosition.position == Play.Player.transform.position);
        Assert.Equal(12, PlayerPosition.position.x);
    }

    /// <summary>
    /// An action node that always returns the state it was built with.
    /// </summary>
    class Answer : ActionNode
    {
        public Answer(NodeStates state) : base(() => state) { }
    }

    [Fact]
    public void TheNodeTreeSelectsAndInverts()
    {
        // An empty or all-failing Selector gives FAILURE; otherwise the first child that does not
        // fail decides between RUNNING and SUCCESS. Invertor swaps SUCCESS and FAILURE and passes
        // RUNNING through.
        Assert.Equal(NodeStates.FAILURE, new Selector(new List<Node>()).Evaluate());
        Assert.Equal(NodeStates.FAILURE, new Selector(new List<Node> { new Answer(NodeStates.FAILURE) }).Evaluate());
        Assert.Equal(NodeStates.RUNNING, new Selector(new List<Node> { new Answer(NodeStates.FAILURE), new Answer(NodeStates.RUNNING), new Answer(NodeStates.SUCCESS) }).Evaluate());
        Assert.Equal(NodeStates.SUCCESS, new Selector(new List<Node> { new Answer(NodeStates.SUCCESS), new Answer(NodeStates.RUNNING) }).Evaluate());
        Assert.Equal(NodeStates.FAILURE, new Invertor(new Answer(NodeStates.SUCCESS)).Evaluate());
        Assert.Equal(NodeStates.SUCCESS, new Invertor(new Answer(NodeStates.FAILURE)).Evaluate());
        Assert.Equal(NodeStates.RUNNING, new Invertor(new Answer(NodeStates.RUNNING)).Evaluate());
    }

    [Fact]
    public void EnemyBehaviorTreeEvaluatesItsConditionEveryFrame()
    {
        Play.Menu();
        var tree = Scenes.Make("Tree").AddComponent<EnemyBehaviorTree>();
        // The asserts run inside Logged so their frames are captured. Four frames must print dead
        // four times, counted as the split parts minus one.
        string log = Logged(() =>
        {
            for (int i = 0; i < 4; i++)
            {
                Game.Frame();
                Assert.Equal(NodeStates.SUCCESS, tree.level_1.nodeState);
                Assert.Equal(NodeStates.SUCCESS, tree.deathState.nodeState);
            }
        });
        Assert.Equal(4, log.Split("dead").Length - 1);
    }

    [Fact]
    public void TheStateMachineSeeksThenPicksUp()
    {
        Play.Menu();
        var machine = Scenes.Make("Cleaner").AddComponent<StateMachine>();
        // Three frames in the seek state print its DO line three times. Setting seeGarbage moves
        // to the pick-up state on the next frame, and the transition is logged only on that frame.
        string log = Logged(() => Game.Frame(3));
        Assert.Same(machine._seekGarbageState, machine._cleaningState.currentState);
        Assert.Equal(3, log.Split("SeekGarbageState DO").Length - 1);
        machine._SeekToPikUpGarbageTransition.seeGarbage = true;
        log = Logged(() => Game.Frame());
        Assert.Same(machine._pikUpGarbageState, machine._cleaningState.currentState);
        Assert.Contains("SeekToPikUpGarbage", log);
        Assert.DoesNotContain("SeekToPikUpGarbage", Logged(() => Game.Frame(2)));
    }

    [Fact]
    public void TheLandingStatePlaysAStep()
    {
        Play.Level();
        var source = Play.Player._charSound.CharacterSource;
        // Holding Space for 30 frames keeps the player in the air without the step clip. Landing
        // within 40 more frames plays step_1 and enters the LANDING state.
        Host.Press(KeyCode.Space);
        Game.Frame(30);
        Host.Release(KeyCode.Space);
        Assert.NotEqual(Scenes.Clip("step_1"), source.clip);
        Game.Frame(40);
        Assert.Equal(Scenes.Clip("step_1"), source.clip);
        Assert.True(Play.Player._animator.GetCurrentAnimatorStateInfo(0).IsName("LANDING"));
    }

    [Fact]
    public void TheTestRayLogsTheBackgroundBelowAndTouching()
    {
        Play.Menu();
        // The wall is a 4 by 2 box centred at y -2, with its top at -1, on the Background layer
        // that the ray's mask selects.
        var wall = Play.Solid("Wall", 0, -2, 4, 2, "Background", Scenes.Background);
        var ray = Play.Thing<TestRay>("Ray", 0, 0, r =>
        {
            r._layer = 1 << Scenes.Background;
            r.distance = 5;
            r._box = r.gameObject.AddComponent<BoxCollider2D>();
        });
        // At y 0 the 5-unit ray logs Background below but no touching. Moved down to -0.5, the
        // ray's box touches the wall.
        string log = Logged(() => Game.Frame());
        Assert.Contains("Background", log);
        Assert.DoesNotContain("touching", log);
        ray.transform.position = new Vector3(0, -0.5f, 0);
        log = Logged(() => Game.Frame());
        Assert.Contains("touching", log);
    }
}
