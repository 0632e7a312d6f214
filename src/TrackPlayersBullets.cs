/*
 * Sets the bulletIsNear flag on this object's ITrackBullet component when a projectile enters its
 * trigger, and clears it wait seconds after the latest hit.
 */
using UnityEngine;

public class TrackPlayersBullets : MonoBehaviour
{
    public ITrackBullet _enemy;
    public float distance;

    public bool bulletIsNear = false;

    public float time;

    public float wait = 1.5f;
    // Start is called before the first frame update
    void Start()
    {
        _enemy = GetComponent<ITrackBullet>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!_enemy.bulletIsNear) return;
		
        
        if (Time.time > time)
        {
            _enemy.bulletIsNear = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<projectileController>())
        {
            // Each new projectile pushes the deadline back: a hit at 10 s with wait 1.5 keeps the
            // flag set until 11.5 s.
            time = Time.time + wait;
            _enemy.bulletIsNear = true;
        }
    }
}
