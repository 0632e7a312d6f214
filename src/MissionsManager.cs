/*
 * Tracks the current level's mission. It counts killed zombies and collected samples against the
 * mission's targets, shows progress text, and marks each goal complete with a sound. It also holds
 * per-level budgets of rifle and shootgun ammo drops. IsAmmoAvailable gates drops on these
 * budgets, and DecrementDropCount spends one and briefly shows what remains. Start must run first,
 * because it finds the UI by tag and reads the mission for GameManager's level.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsManager : MonoBehaviour
{
    public Mission curruntMission;
    public Text killZombieCountScreen;
    public Text collectExamplesCountScreen;

    public Text DropCountScreenText;
    public Image DropCountScreenImage;
    public Image zombieMissionImage;

    public Sprite shootgunSprite, rifleSprite;

    public int killedZombies, collectedExamples,
                rifleAmmoDropped, shootgunAmmoDropped;

    public bool ZombieMissionCompleted;
    public bool ExapleMissionCompleted;
    public bool EvacPointMissionCompleted;

    public int currLevel;



    // Use this for initialization
    void Start()
    { DropCountScreenText = GameObject.FindGameObjectWithTag("DropText").GetComponent<Text>();
        DropCountScreenImage = GameObject.FindGameObjectWithTag("DropCountScreenImage").GetComponent<Image>();

        // The level indexes _missionList directly, so a level outside the list's range throws
        // here.
        currLevel = GameManager.Instance.level;
        curruntMission = GameManager.Instance._missionList[currLevel];
        // The drop budgets start at the mission's counts. The same counts are the upper clamp
        // bounds in DecrementDropCount.
        rifleAmmoDropped = curruntMission.rifleAmmoCount;
        shootgunAmmoDropped = curruntMission.shootgunAmmoCount;
        ShowDropScreenOff();


        // The progress texts must be found before SetMissionText or either Increment method runs.
        killZombieCountScreen = GameObject.FindGameObjectWithTag("KillZombieText").GetComponent<Text>();
        collectExamplesCountScreen = GameObject.FindGameObjectWithTag("SampleText").GetComponent<Text>();
    }

    public void SetMissionText()
    {
        // Shows zero progress whatever the counters hold, e.g. "0/10" for a target of 10.
        killZombieCountScreen.text = "0" + "/" + curruntMission.killZombiesMission.ToString();
        collectExamplesCountScreen.text = "0" + "/" + curruntMission.collectExamplesMission.ToString();
    }

    public void IncrementKilledZombies()
    {
        // Once the goal is complete, further kills are ignored, so "Complete" and the sound happen
        // only once.
        if (ZombieMissionCompleted)
            return;

        int mission = curruntMission.killZombiesMission;

        // The clamp caps the count at the target. With target 5, the fifth kill shows "5/5", which
        // is at once replaced by "Complete". A target of 0 keeps the count at 0 and completes on
        // the first call.
        killedZombies = Mathf.Clamp(killedZombies + 1, 0, mission);
        killZombieCountScreen.text = killedZombies.ToString() + "/" + mission.ToString();
        if (killedZombies >= mission)
        {
            ZombieMissionCompleted = true;
            killZombieCountScreen.text = "Complete";
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.missionComplete);
        }
    }
    public void IncrementCollectedExamples()
    {
        if (ExapleMissionCompleted)
            return;

        int mission = curruntMission.collectExamplesMission;

        // Same pattern as kills: the count is capped at the sample target, and completion is
        // reported once.
        collectedExamples = Mathf.Clamp(collectedExamples + 1, 0, mission);
        collectExamplesCountScreen.text = collectedExamples.ToString() + "/" + mission.ToString();
        if (collectedExamples >= mission)
        {
            ExapleMissionCompleted = true;
            collectExamplesCountScreen.text = "Complete";
            SoundManager.Instance.PlayOneShot(ResourcesController._Instance.missionComplete);
        }
    }
    public void ShowDropScreenOff()
    {
        DropCountScreenImage.enabled = false;
        DropCountScreenText.enabled = false;
    }
    public void ShowDropScreenOn()
    {
        DropCountScreenImage.enabled = true;
        DropCountScreenText.enabled = true;
    }

    public bool IsAmmoAvailable()
    {
        // The pistol always counts as available. Rifle and shootgun need a remaining budget above
        // zero, and any other type returns false.
        switch (MyPlayerController.weaponType)
        {
            case MyPlayerController.WeaponType.pistol:
                return true;
            case MyPlayerController.WeaponType.rifle:
                if (rifleAmmoDropped > 0)
                    return true;
                    break;
            case MyPlayerController.WeaponType.shootgun:
                if (shootgunAmmoDropped > 0)
                    return true;
                    break;
            default:
                break;
        }

        return false;
    }

    public void DecrementDropCount()
    {
        // Pistol drops spend no budget and show no popup.
        if (MyPlayerController.weaponType == MyPlayerController.WeaponType.pistol)
            return;

        switch (MyPlayerController.weaponType)
        {
            case MyPlayerController.WeaponType.pistol:

                break;
            case MyPlayerController.WeaponType.rifle:
                // The budget never goes below zero, so extra drops keep showing 0.
                rifleAmmoDropped = Mathf.Clamp(rifleAmmoDropped - 1, 0, curruntMission.rifleAmmoCount);
                DropCountScreenText.text = rifleAmmoDropped.ToString();

                DropCountScreenImage.sprite = rifleSprite;
                break;
            case MyPlayerController.WeaponType.shootgun:
                shootgunAmmoDropped = Mathf.Clamp(shootgunAmmoDropped - 1, 0, curruntMission.shootgunAmmoCount);
                DropCountScreenText.text = shootgunAmmoDropped.ToString();

                DropCountScreenImage.sprite = shootgunSprite;
                break;
            default:
                break;
        }

        ShowDropScreenOn();
        // Invoke finds the method by name, so renaming ShowDropScreenOff breaks the two-second
        // hide.
        Invoke("ShowDropScreenOff", 2);
    }
    /// <summary>
    /// Updates the drop count and icon for the current weapon without changing budgets or
    /// visibility.
    /// </summary>
    public void ShowIco()
    {
        if (MyPlayerController.weaponType == MyPlayerController.WeaponType.pistol)
            return;

        switch (MyPlayerController.weaponType)
        {
            case MyPlayerController.WeaponType.pistol:

                break;
            case MyPlayerController.WeaponType.rifle:
                DropCountScreenText.text = rifleAmmoDropped.ToString();

                DropCountScreenImage.sprite = rifleSprite;
                break;
            case MyPlayerController.WeaponType.shootgun:
                DropCountScreenText.text = shootgunAmmoDropped.ToString();

                DropCountScreenImage.sprite = shootgunSprite;
                break;
            default:
                break;
        }
    }
}
