/*
 * Vertical climbing movement for a zombie. _spawnPosType sets the direction: a zombie of type down
 * climbs up, and a zombie of type up climbs down. CheckWall and CheckWallDown cast a ray in that
 * direction to pick a target point. Each reports true once the zombie has passed that point, and
 * then stops the body. The two share _targetPosition, where zero means no target.
 * CheckIfNeedToStop reverses or ends a climb based on the player's height.
 */
using UnityEngine;

public class MoveOnTheWalls : MonoBehaviour
{
    public float distance, radius;
    public Animator _anim;
    public Rigidbody2D _rigid;
    public float MaxSpeedY, MinSpeedY;

    public EnemySpawnController.SpawnPosType _spawnPosType;

    public ZombieController _zombie;

    public LayerMask _layer, _layer_move_from_down, _layer2;

    public Vector2 moveUp, moveDown;

    public Vector2 _targetPosition;

    public float climbOffsetUp, climbOffsetDown;

    private void OnEnable()
    {
        MinSpeedY = ResourcesController._Instance.enemyMinSpeedY;
        MaxSpeedY = ResourcesController._Instance.enemyMaxSpeedY;
        // Speeds are chosen again on every enable. With limits 1 and 3, moveUp gets a y between 1
        // and 3 and moveDown a y between -3 and -1.
        moveUp = new Vector2(0, Random.Range(MinSpeedY, MaxSpeedY));
        moveDown = new Vector2(0, Random.Range(-MinSpeedY, -MaxSpeedY));
    }

    public void Move()

    {
       

        // The climbing flag is cleared when no collider on _layer2 contains the zombie, but the
        // velocity below is still applied.
        if (!CkeckIfThereIsBackGround())
        {
            _zombie.IsClimbing = false;
        }

        switch (_spawnPosType)
        {
            case EnemySpawnController.SpawnPosType.up:
                _rigid.velocity = moveDown;

                break;
            case EnemySpawnController.SpawnPosType.down:
                _rigid.velocity = moveUp;
                
                break;
        }


        }



    public bool CheckIfTimeToWalk()
    {
        switch (_spawnPosType)
        {
            case EnemySpawnController.SpawnPosType.down:
                return CheckWall();
            case EnemySpawnController.SpawnPosType.up:
                return CheckWallDown();
        }

        return false;
    }

    public bool CheckWall()
    {
        

        // A zero vector means no target is set. A real hit at the world origin would therefore be
        // treated as no target.
        if (_targetPosition == Vector2.zero)
        {
            // A hit is accepted only when the hit collider's own transform lies above the zombie.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up, distance, _layer_move_from_down);

            if (hit.collider != null)
            {
                Vector3 dir = (hit.collider.transform.position - transform.position).normalized;
                if (dir.y > 0)
                {
                    _targetPosition = hit.point;

                }
            }
        }

        if (_targetPosition != Vector2.zero)
        {
            // While the zombie is at or below the target it keeps climbing. On the first check
            // after it rises past the target, the body stops, the target is cleared and true is
            // returned.
            if(transform.position.y <= _targetPosition.y)
            {
                return false;
            }

            _rigid.velocity = Vector2.zero;
            _targetPosition = Vector2.zero;
            return true;
        }


        return false;
    }
    public bool CheckWallDown()
    {
        if (_targetPosition == Vector2.zero)
        {
           

            RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, -Vector2.up, distance, _layer);
            
            if (hit.Length != 0)
            {
                               
                RaycastHit2D h;
                // When the ray crosses several colliders, the second hit is used instead of the
                // first.
                if (hit.Length > 1)
                {
                    h = hit[1];
                }
                else
                    h = hit[0];

                if (h.collider != null)
                {
                    Vector3 dir = (h.collider.transform.position - transform.position).normalized;
                    if (dir.y < 0)
                    {
                        _targetPosition = h.point;

                    }
                }
            }
        }

        if (_targetPosition != Vector2.zero)
        {
            // Mirror of CheckWall: true once the zombie has dropped below the target.
            if (transform.position.y >= _targetPosition.y)
            {
                return false;
            }

            _rigid.velocity = Vector2.zero;
            _targetPosition = Vector2.zero;
            return true;
        }


        return false;
    }

    public bool CkeckIfThereIsBackGround()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, radius, _layer2);

        for (int i = 0; i < col.Length; i++)
        {
            // Overlapping within radius is not enough: the zombie's position must lie inside a
            // collider's bounds.
            if (col[i].bounds.Contains(transform.position))
            {
                return true;
            }
        }

        return false;
    }

    public void CheckPlayerPosition()
    {
        // A player above gives type down, which climbs up. A player at the same height or below
        // gives type up.
        if(PlayerPosition.position.y > transform.position.y)
        {
            _spawnPosType = EnemySpawnController.SpawnPosType.down;
        }
        else
        {
            _spawnPosType = EnemySpawnController.SpawnPosType.up;
        }
    }

    public bool HasToClimb()
    {

        // Example: player at y 0, climbOffsetDown 2 and climbOffsetUp -2. A zombie at 3 must
        // climb, one at 1 need not, and one at -3 must climb.
        if (transform.position.y > PlayerPosition.position.y + climbOffsetDown)
            return true;
        if (transform.position.y < PlayerPosition.position.y + climbOffsetUp)
            return true;

        return false;

    }

    public void SetTransformTargetIfPlayerBellow()
    {
        CheckWallDown();

    }

    public bool CheckIfNeedToStop()
    {
        if (PlayerPosition.position.y > transform.position.y)
        {
            // When the player is above, the zombie is moving down, its target is below the player,
            // it is climbing and has met no obstacle, it turns upward and does not stop.
            if (_rigid.velocity.y < 0 && _targetPosition.y < PlayerPosition.position.y
                && _zombie.IsClimbing && !_zombie.HasMetObstacle)
            {
                ChangeDirectionToUp();
                return false;
            }
        }

        // When the player is more than 3 units below and the zombie is climbing up, a surface on
        // _layer_move_from_down within distance/2.5 below it ends the climb.
        if (PlayerPosition.position.y + 3 < transform.position.y)
        {
            if (_rigid.velocity.y > 0 && _zombie.IsClimbing && !_zombie.HasMetObstacle)
            {
                if(Physics2D.Raycast(transform.position, -Vector2.up, distance/2.5f, _layer_move_from_down).collider != null)
                {
                    _zombie.IsClimbing = false;
                    return false;
                }
            }

        }

        return true;
    }

    public void ChangeDirectionToUp()
    {
        _spawnPosType = EnemySpawnController.SpawnPosType.down;
        // If a target from the earlier direction is still set, CheckWall tests against that target
        // instead of casting a new upward ray.
        CheckWall();
    }

    public void HasMetObstacles()
    {
        _spawnPosType = EnemySpawnController.SpawnPosType.up;
    }
}
