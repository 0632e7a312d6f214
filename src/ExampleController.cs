/*
 * Collectible sample that, on contact with the player, counts toward the mission, plays a sound
 * and hides itself.
 */
using UnityEngine;

public class ExampleController : MonoBehaviour, IItem
{
    bool IsTaken = false;

    public void TakeItem()
    {
        SceneController.Instance._missionManager.IncrementCollectedExamples();
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.takeSample);
        this.gameObject.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<MyPlayerController>() != null)
        {
            if (IsTaken == false)
            {
                // Set before TakeItem, so a second trigger callback before deactivation cannot
                // count the sample twice.
                IsTaken = true;
                TakeItem();
            }
        }
    }
}
