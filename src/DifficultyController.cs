/*
 * Copies the current mission's tuning for the chosen difficulty into the shared
 * ResourcesController: enemy damage, grenade damage, spawn batch size, enemy counts and enemy
 * speed ranges. The difficulty comes from GameManager and the values from the mission held by the
 * scene's mission manager, so ApplyDifficultySettings must run before anything reads those
 * ResourcesController fields for the level.
 */
using UnityEngine;

public class DifficultyController : MonoBehaviour {
   
    /// <summary>
    /// Has the same three members in the same order as GameManager.LevelsOfDifficulty, but the
    /// switch below keys on GameManager's enum, not this one.
    /// </summary>
    public enum DifficultyLevel
    {
        easy,
        medium,
        hard
    }

    private DifficultyLevel _currentDifficultyLevel;

    /// <summary>
    /// Call only after a ResourcesController has registered itself in Awake: before that, _Instance
    /// returns a new unregistered object, and values written to it are not what later reads of
    /// _Instance see. A difficulty outside easy, medium and hard matches no case, so every field
    /// keeps its earlier value.
    /// </summary>
    public void ApplyDifficultySettings()
    {
        switch (GameManager.Instance.currentLevelOfDDifficult)
        {
            case  GameManager.LevelsOfDifficulty.easy:
                ResourcesController._Instance.EnemyDamage = SceneController.Instance._missionManager.curruntMission.enemyDamageEasy;
                ResourcesController._Instance.granadeDamage = SceneController.Instance._missionManager.curruntMission.explodeDamageEasy;
                ResourcesController._Instance.enemySpawnAtOnceCount = SceneController.Instance._missionManager.curruntMission.enemyCountAtOnceEasy;

                // Each speed limit comes from a vector: its y part feeds the vertical limits here
                // and its x part the horizontal limits below, so an Easy maximum of (3, 5) sets
                // enemyMaxSpeedX to 3 and enemyMaxSpeedY to 5.
                ResourcesController._Instance.enemyMaxSpeedY = SceneController.Instance._missionManager.curruntMission.enemyInitMaxSpeedEasy.y;
                ResourcesController._Instance.enemyMinSpeedY = SceneController.Instance._missionManager.curruntMission.enemyInitMinSpeedEasy.y;


                ResourcesController._Instance.maxEnemyInit = SceneController.Instance._missionManager.curruntMission.maxEnemyInSceneInitEasy;
                ResourcesController._Instance.maxEnemyLimit = SceneController.Instance._missionManager.curruntMission.maxEnemyInSceneEasy;
                ResourcesController._Instance.enemyMaxSpeedX = SceneController.Instance._missionManager.curruntMission.enemyInitMaxSpeedEasy.x;
                ResourcesController._Instance.enemyMinSpeedX = SceneController.Instance._missionManager.curruntMission.enemyInitMinSpeedEasy.x;
                break;
            // Medium and hard repeat the easy assignments field for field, reading the matching
            // Medium or Hard mission fields; a new tuning field must be added to all three cases.
            case  GameManager.LevelsOfDifficulty.medium:
                ResourcesController._Instance.EnemyDamage = SceneController.Instance._missionManager.curruntMission.enemyDamageMedium;
                ResourcesController._Instance.granadeDamage = SceneController.Instance._missionManager.curruntMission.explodeDamageMedium;
                ResourcesController._Instance.enemySpawnAtOnceCount = SceneController.Instance._missionManager.curruntMission.enemyCountAtOnceMedium;
                ResourcesController._Instance.enemyMaxSpeedY = SceneController.Instance._missionManager.curruntMission.enemyInitMaxSpeedMedium.y;
                ResourcesController._Instance.enemyMinSpeedY = SceneController.Instance._missionManager.curruntMission.enemyInitMinSpeedMedium.y;
                ResourcesController._Instance.maxEnemyInit = SceneController.Instance._missionManager.curruntMission.maxEnemyInSceneInitMedium;
                ResourcesController._Instance.maxEnemyLimit = SceneController.Instance._missionManager.curruntMission.maxEnemyInSceneMedium;
                ResourcesController._Instance.enemyMaxSpeedX = SceneController.Instance._missionManager.curruntMission.enemyInitMaxSpeedMedium.x;
                ResourcesController._Instance.enemyMinSpeedX = SceneController.Instance._missionManager.curruntMission.enemyInitMinSpeedMedium.x;
                break;
            case  GameManager.LevelsOfDifficulty.hard:
                ResourcesController._Instance.EnemyDamage = SceneController.Instance._missionManager.curruntMission.enemyDamageHard;
                ResourcesController._Instance.granadeDamage = SceneController.Instance._missionManager.curruntMission.explodeDamageHard;
                ResourcesController._Instance.enemySpawnAtOnceCount = SceneController.Instance._missionManager.curruntMission.enemyCountAtOnceHard;
                ResourcesController._Instance.enemyMaxSpeedY = SceneController.Instance._missionManager.curruntMission.enemyInitMaxSpeedHard.y;
                ResourcesController._Instance.enemyMinSpeedY = SceneController.Instance._missionManager.curruntMission.enemyInitMinSpeedHard.y;
                ResourcesController._Instance.maxEnemyInit = SceneController.Instance._missionManager.curruntMission.maxEnemyInSceneInitHard;
                ResourcesController._Instance.maxEnemyLimit = SceneController.Instance._missionManager.curruntMission.maxEnemyInSceneHard;
                ResourcesController._Instance.enemyMaxSpeedX = SceneController.Instance._missionManager.curruntMission.enemyInitMaxSpeedHard.x;
                ResourcesController._Instance.enemyMinSpeedX = SceneController.Instance._missionManager.curruntMission.enemyInitMinSpeedHard.x;
                break;
        }
    }
}
