/*
 * A persistent store of shared game data: comment texts, sound clips, ammo sprites and the enemy
 * and weapon tuning values that other code reads and writes through _Instance. Its getters pick a
 * random entry from a list, choose a shot sound from the player's weapon or map an entity type to
 * damage, and IncreaseDifficult raises one entry of randomActionArray by level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ResourcesController : MonoBehaviour {

    private static ResourcesController _instance;

    public List<string> missionUnfinishedComments = new List<string>();
    public List<string> missionIsfinishedComments = new List<string>();
    /// <summary>
    /// Decides how often GetEnemyComment speaks: each entry is one equally likely outcome, and a
    /// non-zero entry means speak.
    /// </summary>
    public List<int> commentPossibility = new List<int>();

    public List<string> enemyComments = new List<string>();
    public List<string> playerComments = new List<string>();

    [Header("Audio")]
    public AudioClip shot;
    public AudioClip shotRifle;
    public AudioClip shotPistol;
    public AudioClip shotShootgun;
    public AudioClip blockSmash;
    public AudioClip blockHit;
    public AudioClip takeSample;
    public AudioClip missionComplete;
    public AudioClip jump;
    public AudioClip explode;
    public AudioClip reload;
    public AudioClip playerDamage;
    public AudioClip emptyAmmo;
    public AudioClip plane;
    public AudioClip step_1;
    public AudioClip landing;
    public AudioClip enemyDeath;
    public AudioClip ShootInGround;
    public AudioClip GranadeImpact;
    public AudioClip TakeHealth;
    public AudioClip BreakWindows;
    public AudioClip looseSound;
    public AudioClip winSound;
    public AudioClip helicopterSound;
    public List<AudioClip> enemyDeathSounds;
    public List<AudioClip> enemyScreamSounds;
    public List<AudioClip> enemyAttackSounds;

    public int RandomActionCount;
    public int[] randomActionArray;
    public Sprite ammoPistol;
    public Sprite ammoShootgun;
    public Sprite ammoRifle;

    public int[] enemyBehavior;
    public int EnemyDamage;
    public int PlayerDamagePistol;
    public int PlayerDamageShootGun;
    public int PlayerDamageRifleAuto;
    public int granadeDamage;
    public int mineDamage;
    public float EnemySpeed;
    public float EnemySpeedY;
    public float enemyMaxSpeedY;
    public float enemyMinSpeedY;
    public float enemyMaxSpeedX;
    public float enemyMinSpeedX;
    public int maxEnemyInit;
    public int maxEnemyLimit;
    public int enemySpawnAtOnceCount;

    /// <summary>
    /// Until Awake has stored an instance, this returns a new, unregistered object on each read,
    /// whose fields are not the ones later reads see.
    /// </summary>
    public static ResourcesController _Instance
    {
        get
        {
            if (_instance == null)
            {
                return new ResourcesController();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // The first instance is kept across scene loads; a later copy destroys its own game
        // object.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    public AudioClip GetShotSound()
    {
        switch(MyPlayerController.weaponType)
        {
            case MyPlayerController.WeaponType.pistol:
                return shotPistol;
            case MyPlayerController.WeaponType.rifle:
                return shotRifle;
            case MyPlayerController.WeaponType.shootgun:
                return shotShootgun;           
        }

        // Fallback for any weapon type not matched above.
        return shotPistol;
    }

    public AudioClip GetEnemyDeathSound()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count - 1; an empty list makes the lookup throw.
        return enemyDeathSounds[UnityEngine.Random.Range(0, enemyDeathSounds.Count)];
    }

    public AudioClip GetEnemyScreamSound()
    {
        return enemyScreamSounds[UnityEngine.Random.Range(0, enemyScreamSounds.Count)];
    }

    public AudioClip GetEnemyAttackSound()
    {
        return enemyAttackSounds[UnityEngine.Random.Range(0, enemyAttackSounds.Count)];
    }

    public string GetMissionUnfinishedCommentsText()
    {
        return missionUnfinishedComments[UnityEngine.Random.Range(0, missionUnfinishedComments.Count)];
    }

    public string GetMissionIsFinishedCommentsText()
    {
        return missionIsfinishedComments[UnityEngine.Random.Range(0, missionIsfinishedComments.Count)];
    }

    /// <summary>
    /// Two random draws: with commentPossibility {0, 0, 1} the first draw speaks one time in three,
    /// and a second draw picks the text; otherwise string.Empty is returned.
    /// </summary>
    public string GetEnemyComment()
    {
        bool speak = false;
        if(commentPossibility[UnityEngine.Random.Range(0, commentPossibility.Count)] != 0)
        {
            speak = true;
        }
        return (speak == true) ? enemyComments[UnityEngine.Random.Range(0, enemyComments.Count)] : string.Empty;
    }

    public string GetPlayerComment()
    {
        return playerComments[UnityEngine.Random.Range(0, playerComments.Count)];
    }

    /// <summary>
    /// Characters and explosives take a fixed 100; the player and every other type take
    /// granadeDamage.
    /// </summary>
    public int GetDamageByType(Entity.EntityType _type)
    {
        switch (_type)
        {
            case Entity.EntityType.character:
            case Entity.EntityType.expolives:
                return 100;
            case Entity.EntityType.player:
                return granadeDamage;
        }
        return granadeDamage;
    }


    /// <summary>
    /// Levels 3 to 5 add 10 and level 6 or higher adds 20 to randomActionArray[2], while levels up
    /// to 2 add nothing; the increase stacks on each call, so level 4 applied twice adds 20. The
    /// array needs at least three entries.
    /// </summary>
    public void IncreaseDifficult(int level)
    {
        if(level > 2 && level < 6)
        {
            randomActionArray[2] += 10;
        }
        else if(level >= 6)
        {
            randomActionArray[2] += 20;
        }
    }

}
