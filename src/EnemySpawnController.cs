/*
 * Spawns pooled zombies around the player on a timer that reschedules itself. Start reads the
 * delays from the current mission and the counts from ResourcesController, then schedules
 * getEnemy. Each getEnemy wave makes up to iteration spawn attempts while enemmyCountAlive stays
 * under maxEnemyCountAlive, then schedules the next wave. A zombie's death callback lowers the
 * count, and IncreaseMaxEnemy can raise the cap over time up to enemyLimitInScene.
 */
using UnityEngine;

public class EnemySpawnController : MonoBehaviour
{
    public float minDelay;
    public float maxDelay;
    public Vector3 offsetUp;
    public Vector3 offsetDown;
    public float interval;
    public bool increaseEnemyByTime;
    public float timeInGame;
    /// <summary>
    /// Kept between 0 and maxEnemyCountAlive by AddEnemyCount and DeleteEnemyCount;
    /// HelicopterController also writes maxEnemyCountAlive and maxDelay directly.
    /// </summary>
    public int enemmyCountAlive;
    public int maxEnemyCountAlive;
    public int enemyLimitInScene;
    public int SpawnEnemyDelay;

    public enum SpawnPosType
    {
        up,
        down
    }

    public SpawnPosType spawnPoseType;
    public bool canSpawn = true;
    /// <summary>
    /// Number of spawn attempts per wave; each attempt still checks the alive cap on its own.
    /// </summary>
    public int iteration = 1;

    void Start()
    {
        minDelay = SceneController.Instance._missionManager.curruntMission.minEnemySpawnDelay;
        maxDelay = SceneController.Instance._missionManager.curruntMission.maxEnemySpawnDelay;
        iteration = ResourcesController._Instance.enemySpawnAtOnceCount;
        maxEnemyCountAlive = ResourcesController._Instance.maxEnemyInit;
        enemyLimitInScene = ResourcesController._Instance.maxEnemyLimit;
        // The first wave waits SpawnEnemyDelay seconds; every later wave is scheduled by getEnemy
        // itself.
        Invoke("getEnemy", SpawnEnemyDelay);
        timeInGame = 0;
    }

    public void OnDisable()
    {
        // Cancels the pending getEnemy call, which ends the spawn chain; Start runs once per
        // component, so re-enabling does not schedule it again.
        CancelInvoke();
    }

    void Update()
    {
        if (increaseEnemyByTime)
        {
            // Runs every frame while the flag is set, so the cap grows with time spent in the
            // scene.
            IncreaseMaxEnemy();
        }
    }


    void getEnemy()
    {
        for (int i = 0; i < iteration; i++)
        {
            // Checked on each attempt: with iteration 3, a count of 4 and a cap of 5, only one
            // zombie spawns this wave.
            if (enemmyCountAlive < maxEnemyCountAlive)
            {
                var item = SceneController.Instance._enemyPool.getItem();
                // The pool can return null; that attempt is then skipped and uncounted.
                if (item != null)
                {
                    ZombieController zombie = item.GetComponent<ZombieController>();
                    MoveOnTheWalls move = zombie._walls;

                    // ChooseSpawnPosition also draws spawnPoseType, so it must run before the
                    // switch below that passes the type on to the wall movement.
                    zombie.transform.position = ChooseSpawnPosition();
                    switch (spawnPoseType)
                    {
                        case SpawnPosType.down:
                            {
                                move._spawnPosType = SpawnPosType.down;
                            }
                            break;
                        case SpawnPosType.up:
                            {
                                move._spawnPosType = SpawnPosType.up;
                            }
                            break;
                    }

                    // Death lowers the alive count, so later waves can refill up to the cap.
                    zombie.OnDeathEvent += DeleteEnemyCount;
                    AddEnemyCount();
                }
            }
        }

        // Rescheduled on every call, even when nothing spawned; float Random.Range can return
        // either bound.
        Invoke("getEnemy", Random.Range(minDelay, maxDelay));
    }

    public Vector2 ChooseSpawnPosition()
    {
        // Int Random.Range excludes its upper bound, so this is 0 or 1, which is up or down.
        spawnPoseType = (SpawnPosType)Random.Range(0, 2);
        Vector2 pos;
        float xPosLeftRight;
        // Picks a side: 4 to 2 units left (-4, -3, -2) or 2 to 4 units right of the player.
        if (Random.Range(0, 2) == 1)
        {
            xPosLeftRight = Random.Range(-4, -1);
        }
        else
        {
            xPosLeftRight = Random.Range(2, 5);
        }

        switch (spawnPoseType)
        {
            case SpawnPosType.down:
                {
                    if (SceneController.Instance._playerController.IsGrounded())
                    {
                        // Random.Range(0, 1) with ints always returns 0, so this and the other
                        // branches add no vertical offset.
                        pos = (PlayerPosition.position + offsetDown + new Vector3(xPosLeftRight, Random.Range(0, 1), 0));

                    }
                    else
                    {
                        // While the player is airborne, the last grounded position is the anchor
                        // and the zombie spawns 2 to 4 units to the right, never to the left.
                        pos = (MyPlayerController.lastGroundPosition + offsetDown + new Vector3(Random.Range(2, 5), Random.Range(0, 1), 0));
                    }
                }
                break;

            case SpawnPosType.up:
                {
                    if (SceneController.Instance._playerController.IsGrounded())
                    {
                        pos = (PlayerPosition.position + offsetUp + new Vector3(xPosLeftRight, Random.Range(0, 1), 0));

                    }
                    else
                    {
                        pos = (MyPlayerController.lastGroundPosition + offsetUp + new Vector3(Random.Range(2, 5), Random.Range(0, 1), 0));
                    }
                }
                break;

            // The draw above gives only up or down; this branch keeps pos definitely assigned for
            // the compiler.
            default:
                {
                    if (SceneController.Instance._playerController.IsGrounded())
                    {
                        pos = (PlayerPosition.position + offsetDown + new Vector3(xPosLeftRight, Random.Range(0, 1), 0));

                    }
                    else
                    {
                        pos = (MyPlayerController.lastGroundPosition + offsetDown + new Vector3(xPosLeftRight, Random.Range(0, 1), 0));
                    }
                }
                break;
        }

        return pos;
    }

    public void AddEnemyCount()
    {
        // Clamped, so with a count of 5 and a cap of 5 the count stays 5; a raised cap lifts the
        // ceiling.
        enemmyCountAlive = Mathf.Clamp(enemmyCountAlive + 1, 0, maxEnemyCountAlive);
    } 

    public void IncreaseMaxEnemy()
    {
        timeInGame += Time.deltaTime;
        // Example: interval 10 and limit 8 add one to the cap about every 10 seconds until it
        // reaches 8; at the limit the timer keeps growing without a reset.
        if (timeInGame> interval && maxEnemyCountAlive< enemyLimitInScene)
        {
            timeInGame = 0;
            maxEnemyCountAlive ++;
        }
    }

    public void DeleteEnemyCount()
    {
        // Never drops below 0, so extra death callbacks cannot make the count negative.
        enemmyCountAlive = Mathf.Clamp(enemmyCountAlive - 1, 0, maxEnemyCountAlive);
    }
}
