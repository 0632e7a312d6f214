/*
 * Mission configuration asset created from the Inventory/Mission menu. It holds loot-box ammo
 * counts, enemy spawn delays, starting ammo and the kill and collect targets. Enemy count, speed
 * and damage values come in Easy, Medium and Hard variants. The class holds data only, and its
 * fields are filled in the editor.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Mission",menuName = "Inventory/Mission",order = 1)]
public class Mission : ScriptableObject
{
    public int rifleAmmoCountLootBox;
    public int shootgunAmmoCountLootBox;
    public int PistolAmmoCountLootBox;
    public float minEnemySpawnDelay;
    public float maxEnemySpawnDelay;

    public int rifleAmmoCount;
    public int shootgunAmmoCount;
    public int killZombiesMission;
    public int collectExamplesMission;  

    public int InitRifleBulletInBuffel;    
    public int InitShootgunBulletInBuffel; 
    public int InitPistolBulletInBuffel;

    /// <summary>
    /// Each difficulty-scaled setting is a triplet of Easy, Medium and Hard values. Reading code
    /// must pick one field from the triplet for the current difficulty.
    /// </summary>
    public int maxEnemyInSceneEasy;
    public int maxEnemyInSceneMedium;
    public int maxEnemyInSceneHard;


    public int maxEnemyInSceneInitEasy;
    public int maxEnemyInSceneInitMedium;
    public int maxEnemyInSceneInitHard;

    public Vector2 enemyInitMaxSpeedEasy;
    public Vector2 enemyInitMaxSpeedMedium;
    public Vector2 enemyInitMaxSpeedHard;

    public Vector2 enemyInitMinSpeedEasy;
    public Vector2 enemyInitMinSpeedMedium;
    public Vector2 enemyInitMinSpeedHard;

    public int enemyDamageEasy;
    public int enemyDamageMedium;
    public int enemyDamageHard;

    public int explodeDamageEasy;
    public int explodeDamageMedium;
    public int explodeDamageHard;

    public int enemyCountAtOnceEasy;
    public int enemyCountAtOnceMedium;
    public int enemyCountAtOnceHard;
}
