/*
 * Breakable window scenery: Start hides every damage sprite, and the first TakeDamage call,
 * whatever its amount, shows them all and plays the window-break sound once. After that worked
 * stays true and further hits do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvironmentDamageController : Entity {

    public bool worked;
    public List<Sprite> damageWindows;
    public List<GameObject> windowsSprites = new List<GameObject>();

	// Use this for initialization
	void Start () {
        for(int i = 0; i < windowsSprites.Count; i++)
        {
            windowsSprites[i].SetActive(false);
        }
	}

    public override void TakeDamage(int damage, Vector2 velocity, Vector2 pos)
    {
        if (worked)
            return;
        for (int i = 0; i < windowsSprites.Count; i++)
        {
            windowsSprites[i].SetActive(true);
        }
        worked = true;
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.BreakWindows);
    }
}
