/*
 * Base component for damageable objects: a health value behind a virtual Health property,
 * references to the animator, transform and rigidbody, and an EntityType tag. Both TakeDamage
 * overloads do nothing here, so a subclass that ignores damage need not override them.
 */
using UnityEngine;

public class Entity : MonoBehaviour {

    [SerializeField]
    public virtual int Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;
        }
    }

    public virtual void TakeDamage(int damage, Vector2 velocity, Vector2 pos)
    {
       
    }

    public virtual void TakeDamage(int damage)
    {
       
    }

  
    public EntityType entityType = EntityType.character;

    public int health;

  
    public Animator _animator;
    public Transform _transform;
    public Rigidbody2D _rigid;

    public enum EntityType
    {
        player,
        character,
        expolives,
        mine,
        kamikadze,
        granade,
        barrel,
        bullet,
        bobm
    }

    public delegate void OnDeathHandler();

}
