/*
 * Level-select screen controller that switches between the level canvas and a mission briefing
 * canvas. The briefing is filled from GameManager's current mission: the kill and sample targets
 * and the rifle and shotgun drops. GameLevel buttons call SetUpLevel to open it, and StartMission
 * stops the menu music and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsController : MonoBehaviour
{
    private PlayerType pistolType;
    private PlayerType shootgunType;
    private PlayerType rifleType;
    public Canvas _missionCanvas;
    public Canvas _levelCanvas;
    public Sprite shootgunGray;
    public Sprite rifleGray;
    public Mission curruntMission;

    public Text killZombieCount, collectExamplesCount,rifleDropCount, shootgunDropCount;
    public Sprite shootgunSprite;
    public Sprite rifleSprite;

    private void Start()
    {
        // A nonzero level on arrival shows the briefing at once; level 0 leaves the level list
        // showing.
        if (GameManager.Instance.level>0)
        {
            SetMissionText();
            OpenCanvas();
        }
    }

    public void OpenCanvas()
    {
        _missionCanvas.enabled = true;
        _levelCanvas.enabled = false;
    }

    public void CloseCanvas()
    {
        _missionCanvas.enabled = false;
        _levelCanvas.enabled = true;
    }

    public void SetMissionText()
    {
        curruntMission = GameManager.Instance.GetCurrentMission();
        killZombieCount.text = curruntMission.killZombiesMission.ToString();
        collectExamplesCount.text = curruntMission.collectExamplesMission.ToString();
        // Drop text joins the two counts, so 30 and 2 give "30 x 2"; the check below may overwrite
        // it.
        rifleDropCount.text = curruntMission.rifleAmmoCount.ToString() + " x " + curruntMission.rifleAmmoCountLootBox;
        shootgunDropCount.text = curruntMission.shootgunAmmoCount.ToString() + " x " + curruntMission.shootgunAmmoCountLootBox;

        // A zero ammo count means no such weapon drop; the icon is greyed and the count reads "X".
        // Otherwise the weapon's own icon is shown.
        if (curruntMission.rifleAmmoCount == 0)
        {
            // The icon is the first Image found under the text's parent.
            rifleDropCount.transform.parent.GetComponentInChildren<Image>().sprite = rifleGray;
            rifleDropCount.text = "X";
        }
        else
        {
            rifleDropCount.transform.parent.GetComponentInChildren<Image>().sprite = rifleSprite;
        }
        if (curruntMission.shootgunAmmoCount == 0)
        {
            shootgunDropCount.transform.parent.GetComponentInChildren<Image>().sprite = shootgunGray;
            shootgunDropCount.text = "X";
        }
        else
        {
            shootgunDropCount.transform.parent.GetComponentInChildren<Image>().sprite = shootgunSprite;
        }

    }

    public void SetUpLevel()
    {
        // The briefing canvas is shown first and then filled from the mission for the level just
        // chosen.
        OpenCanvas();
        SetMissionText();
    }

    public void StartMission()
    {
        MenuSoundManager.Instance.musicSource.Stop();
        SceneManager.LoadScene("Loading");
    }

}
