/*
 * Each frame casts a ray straight down, up to distance, on the layers in _layer. It logs when the
 * ray hits a Background-tagged collider, and again when _box touches that collider.
 */
using UnityEngine;

public class TestRay : MonoBehaviour
{
    public LayerMask _layer;

    public float distance;
    public BoxCollider2D _box;

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down,distance, _layer);

        if (hit.collider!=null && hit.collider.CompareTag("Background"))
        {
            Debug.Log("Background");

            if(_box.IsTouching(hit.collider))
            {
                Debug.Log("touching");
            }
        }
    }
}
