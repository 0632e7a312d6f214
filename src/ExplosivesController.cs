/*
 * Explosive with hit points. Each hit lowers health, passes it to the animator and shows a pooled
 * hit effect that faces the hit. At zero health it disables its collider, damages everything in
 * radius and blows up. Its BlowUp places and activates the explosion at its first child, not at
 * its own position.
 */
using UnityEngine;

public class ExplosivesController : BaseExplosives
{

    public int health_init;
    private Animator _anim;
    /// <summary>
    /// The hashes are computed once, so Animator calls skip string lookups on every hit.
    /// </summary>
    private int healthId = Animator.StringToHash("health"),
    hitId = Animator.StringToHash("hit");
    // Use this for initialization
    void Start()
    {
        health = health_init;
        _anim = transform.GetChild(0).GetComponent<Animator>();
        _anim.SetInteger(healthId, health);

    }



    public override void TakeDamage(int damage, Vector2 velocity, Vector2 pos)
    {

        // The clamp keeps health in the range 0 to health_init. For example, health 10 and damage
        // 25 give 0, and the explosion branch runs.
        health = Mathf.Clamp(health - damage, 0, health_init);
        _anim.SetInteger(healthId, health);
        if (health > 0)
        {
            _anim.SetTrigger(hitId);
            HitEffect(velocity, pos);
        }
        else
        {
            // A disabled collider is not returned by the overlap query, so this explosive cannot
            // damage itself or be hit again.
            GetComponent<Collider2D>().enabled = false;
            ExplosionDamage(transform.position, radius);
            // This class's BlowUp does not call ExplosionDamage, so damage is applied once, by the
            // line above.
            BlowUp();

        }
    }

    public override void BlowUp()
    {
        GameObject go = SceneController.Instance._explodePool1.getPoolItem();
        go.transform.position = transform.GetChild(0).position;
        go.SetActive(true);
        transform.gameObject.SetActive(false);
        SceneController.Instance._cameraEffect.Effect();

    }

    public override void ExplosionDamage(Vector2 center, float radius)
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(center, radius, damageLayer);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].GetComponent<Entity>() != null &&
                cols[i].GetComponent<Entity>().Health > 0)
            {
                cols[i].GetComponent< Entity>()
                    .TakeDamage(ResourcesController._Instance.GetDamageByType(entityType),
                    Vector2.right,
                    cols[i].transform.childCount >= 2 ? cols[i].transform.GetChild(1).position : Vector3.zero);
            }
        }
    }

    /// <summary>
    /// This overload is separate from the base HitEffect(Vector2). It uses the second pool and
    /// activates nothing itself.
    /// </summary>
    public void HitEffect(Vector2 velocity, Vector2 pos)
    {
        GameObject go = SceneController.Instance._explodePool2.getPoolItem();
        go.transform.position = pos;

        // A negative x velocity mirrors the effect, so it faces the direction the hit travelled.
        if (velocity.x < 0)
        {
            go.transform.localScale = new Vector2(-1, 1);

        }
        else
        {
            go.transform.localScale = new Vector2(1, 1);
        }
    }
}
