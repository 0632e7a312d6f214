/*
 * Calls LevelIsWon whenever a collider with a MyPlayerController component enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;
public class WinZoneController : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<MyPlayerController>()!=null)
        {
            SceneController.Instance.LevelIsWon();
        }
    }
}
