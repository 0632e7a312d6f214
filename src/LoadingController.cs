/*
 * Loading screen that waits delay seconds, hides the banner, then loads the scene for
 * GameManager.level, or Finish once past the last level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
    public float delay;

    private void Start()
    {
        Invoke("LoadLevel", delay);
    }

    private void LoadLevel()
    {
        advertController.HideBanner();
        // Beyond LevelCount there is no level scene left, so Finish loads instead.
        if (GameManager.Instance.level > GameManager.Instance.LevelCount)
        {
            SceneManager.LoadScene("Finish");
            return;
        }
        // Level scenes are named by number: level 3 loads scene "3".
        SceneManager.LoadScene(GameManager.Instance.level.ToString());
    }

}
