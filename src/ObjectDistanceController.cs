/*
 * Shows enemies only near a living player: each frame, every enemy collected at start is activated
 * when it is within distance of the shared player position and deactivated otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectDistanceController : MonoBehaviour
{
    public float distance;
    public List<MyEnemyController> _enemies;

    private int count;
    // Start is called before the first frame update
    void Start()
    {
        // Only enemies active when Start runs are found; enemies that appear later are never
        // added.
        _enemies.AddRange(FindObjectsOfType<MyEnemyController>());
    }

    // Update is called once per frame
    void Update()
    {
        CheckDistance();
    }

    private void CheckDistance()
    {
        for (int i = 0; i < _enemies.Count; i++)
        {
            // A dead enemy that is already hidden is skipped, so it stays hidden; a dead enemy
            // that is still active goes through the checks below.
            if (_enemies[i].dead && !_enemies[i].gameObject.activeSelf) continue;
            // Comparing squared lengths avoids a square root: with distance 10, an enemy counts as
            // near when the squared length is below 100.
            if ((PlayerPosition.position - _enemies[i]._transform.position).sqrMagnitude < distance * distance &&
                !SceneController.Instance._playerController.dead)
            {
                if (!_enemies[i].gameObject.activeSelf)
                    _enemies[i].gameObject.SetActive(true);
            }
            else
            {
                if (_enemies[i].gameObject.activeSelf)
                    _enemies[i].gameObject.SetActive(false);
            }
        }
    }
}
