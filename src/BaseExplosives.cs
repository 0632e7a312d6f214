/*
 * Base explosive entity. BlowUp damages every living Entity within radius on damageLayer, places a
 * pooled explosion effect, hides this object and triggers the camera effect. The damage and effect
 * steps are virtual, so subclasses can replace them.
 */
using UnityEngine;

public class BaseExplosives : Entity
{
    public LayerMask damageLayer;
    public float radius;

    public int ExplodeTypeEffect;

    public virtual void BlowUp()
    {
        ExplosionDamage(transform.position,radius);
        HitEffect(transform.position);
        gameObject.SetActive(false);
        SceneController.Instance._cameraEffect.Effect();

    }

    public virtual void ExplosionDamage(Vector2 center, float radius)
    {
        // Every target in range takes the same amount, looked up by this explosive's entityType;
        // distance from the centre does not change it.
        Collider2D[] cols = Physics2D.OverlapCircleAll(center, radius, damageLayer);

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].GetComponent<Entity>() != null &&
                cols[i].GetComponent<Entity>().Health > 0)
            {
                // Knockback is always Vector2.right. The hit point is the target's second child
                // when it has at least two children, otherwise the world origin.
                cols[i].GetComponent<Entity>()
                    .TakeDamage(ResourcesController._Instance.GetDamageByType(entityType),
                    Vector2.right,
                    cols[i].transform.childCount >= 2 ? cols[i].transform.GetChild(1).position : Vector3.zero);
            }
        }
    }

    public virtual void HitEffect(Vector2 pos)
    {
        // Takes an explosion object from the first pool and moves it to pos.
        GameObject go = SceneController.Instance._explodePool1.getPoolItem();
        go.transform.position = pos;


       

       
    }
}
