/*
 * Drifting garbage piece taken from a pool. OnEnable gives it a random size and sorting layer and
 * starts two timers. One is a ChangeVector chain that keeps setting a new random velocity and
 * spin. The other is a DestroyMe check that returns the piece to the pool once it is off screen.
 * Touching the helicopter's trigger ends the chain and boosts its speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarbageController : MonoBehaviour
{
    public Rigidbody2D _ridget;
    public SpriteRenderer _render;
    public List<Vector2> _vectorList = new List<Vector2>();
    public string SORTING_LAYER_FRONT;
    public string SORTING_LAYER_BACK;

    private bool metHelicopter = false;

    private void OnEnable()
    {
        ChangeVector();
        Invoke("DestroyMe", 3);
        float size = Random.Range(0.3f, 1.8f);
        Vector2 _scale = new Vector2(size, size);
        transform.localScale =_scale;
        _render.sortingLayerName = Random.Range(0, 2) == 0 ? SORTING_LAYER_FRONT : SORTING_LAYER_BACK;
        _render.sortingOrder = 5;
    }

    public void ChangeVector()
    {
        if (metHelicopter)
        {
            return;
        }
        // _vectorList must not be empty: Random.Range(0, 0) yields 0, and indexing an empty list
        // throws.
        int random = Random.Range(0, _vectorList.Count);
        // Int range, so the direction is scaled by 2 or 3.
        Vector2 random_vector = _vectorList[random]* Random.Range(2, 4); 

        _ridget.velocity = random_vector;
        _ridget.AddTorque(Random.Range(35, 40));
        // Schedules the next change in 2 or 3 seconds; the chain stops once metHelicopter is set.
        Invoke("ChangeVector", Random.Range(2, 4));
    }

    public void DestroyMe()
    {
        // The piece is recycled only while off screen; a visible piece checks again every 2
        // seconds.
        if (!_render.isVisible)
        {
            SceneController.Instance._garbagePool.TakeBack(this.gameObject);
            // Reset so the next reuse drifts normally again.
            metHelicopter = false;
            // The pending ChangeVector is dropped, since OnEnable starts a new chain.
            CancelInvoke();
            this.gameObject.SetActive(false);
        }
        else
        {
            Invoke("DestroyMe", 2f);
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Helicopter"))
        {
            if (!metHelicopter)
            {
                // Once the flag is set, every later ChangeVector returns without rescheduling, so
                // the boosted velocity below is not replaced.
                metHelicopter = true;
                ChangeVector();
                var _velocity = _ridget.velocity;
                // Int range: the speed is multiplied by 5 to 9.
                _velocity *= Random.Range(5, 10);
                _ridget.velocity = _velocity;
                _ridget.AddTorque(20);
            }
        }
    }
}
