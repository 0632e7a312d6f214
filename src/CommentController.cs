/*
 * Each time the object is enabled it starts a commentTime-second timer that deactivates it again,
 * so re-enabling restarts the countdown; SaySomething starts a coroutine named Comment.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommentController : MonoBehaviour
{
    public Canvas commentCanvas;
    public Text commentText;
    public float commentTime;
    public delegate void DestroyHandler();
    public event DestroyHandler _detroyHandler;

    private void OnEnable()
    {
        Invoke("DestroyMe", commentTime);
    }
    public void SaySomething()
    {
        StartCoroutine("Comment");
    }

    void DestroyMe()
    {
        gameObject.SetActive(false);
    }
}
