/*
 * Moves a climbing zombie's sprite between the wall and ground sorting layers each frame. The
 * choice depends on the zombie's climbing flag, its vertical velocity and its height above the
 * wall movement's target point.
 */
using UnityEngine;

public class SprireOrderController : MonoBehaviour
{
    public SpriteRenderer _render;
    public Rigidbody2D _ridgit;
    public ZombieController _zombie;
    public MoveOnTheWalls _walls;

    public int SortingLayerOnWall;
    public int SortingLayerOnGround;

    public float distanceToGround;

    private void Update()
    {
        CheckSpriteRendererOrder();
    }

    private void CheckSpriteRendererOrder()
    {
        // Quick exit for the common case: not climbing and already on the ground layer.
        if (!_zombie.IsClimbing && _render.sortingLayerID == SortingLayerOnGround)
        {
            return;
        }

        if (_zombie.IsClimbing)
        {
            if (_ridgit.velocity.y < 0)
            {
                // Falling within distanceToGround of the target height switches to the ground
                // layer; with 0.5 and a target y of 2, that happens below y 2.5.
                if (Mathf.Abs(transform.position.y - _walls._targetPosition.y) < distanceToGround &&
                    _render.sortingLayerID != SortingLayerOnGround)
                {
                    _render.sortingLayerID = SortingLayerOnGround;
                    return;
                }
            }
        }

        if (_zombie.IsClimbing)
        {
            if (_ridgit.velocity.y < 0 && _render.sortingLayerID != SortingLayerOnWall)
            {
                // Falling while still higher up keeps or restores the wall layer.
                if (Mathf.Abs(transform.position.y - _walls._targetPosition.y) >= distanceToGround)
                {
                    _render.sortingLayerID = SortingLayerOnWall;
                    return;
                }
            }
        }

        if (_zombie.IsClimbing)
        {
            // Moving upward while climbing always uses the wall layer; with zero vertical velocity
            // while climbing, none of these cases changes the layer.
            if (_ridgit.velocity.y > 0 && _render.sortingLayerID != SortingLayerOnWall)
            {
                _render.sortingLayerID = SortingLayerOnWall;
                return;
            }
        }

        if (!_zombie.IsClimbing && _render.sortingLayerID != SortingLayerOnGround)
        {
            _render.sortingLayerID = SortingLayerOnGround;
            return;
        }
    }
}
