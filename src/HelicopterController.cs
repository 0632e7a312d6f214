/*
 * Level-exit helicopter. Becoming visible turns on its wind collider, animation and looping sound
 * and pushes the enemy spawner to its harshest settings; becoming invisible turns these off. When
 * both the zombie and sample missions are complete, it prompts the player, and on contact it
 * carries the player away and reports the level won. Otherwise contact shows a mission-unfinished
 * comment. CommentIsShown, reset after 2 seconds, limits how often comments appear.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
    [SerializeField] float distanceToPlaySound;
    [SerializeField] AudioSource _audio;
    [SerializeField] Animator _anim;
    [SerializeField] SpriteRenderer _render;
    [SerializeField] Collider2D _wind_collider;

    public bool CommentIsShown = false;

    public void OnBecameVisible()
    {
        _wind_collider.enabled = true;
        _anim.enabled = true;
        PlaySound();
        // Raises the alive cap straight to the scene limit and halves maxDelay, for example from 6
        // to 3; the inequality stops the halving from repeating on later sightings while the cap
        // stays at the limit.
        if (SceneController.Instance._enemySpawnController.maxEnemyCountAlive != SceneController.Instance._enemySpawnController.enemyLimitInScene)
        {
            SceneController.Instance._enemySpawnController.maxEnemyCountAlive = SceneController.Instance._enemySpawnController.enemyLimitInScene;
            SceneController.Instance._enemySpawnController.maxDelay /= 2;
        }
    }

    void Update()
    {
        // The prompt is only checked while the helicopter is on screen.
        if (!_render.isVisible)
        {
            return;
        }

        if (SceneController.Instance._missionManager.ZombieMissionCompleted && SceneController.Instance._missionManager.ExapleMissionCompleted && !CommentIsShown)
        {
            GetComment(CommentType.JumpToTheChopper);
            CommentIsShown = true;
            // The flag clears after 2 seconds, so the prompt reappears about every 2 seconds while
            // the conditions hold.
            Invoke("SetCommentIsShownFalse", 2);
        }
    }


    public void OnBecameInvisible()
    {
        _wind_collider.enabled = false;
        _anim.enabled = false;
        _audio.Stop();
    }

    public void CheckDistance()
    {
        if (!_render.isVisible)
        {
            return;
        }

        // Compares squared distances to avoid a square root; the sound starts within range and
        // stops beyond it.
        if ((PlayerPosition.position - transform.position).sqrMagnitude <= distanceToPlaySound * distanceToPlaySound && !_audio.isPlaying)
        {
            PlaySound();
        }
        else if (_audio.isPlaying)
        {
            if ((PlayerPosition.position - transform.position).sqrMagnitude > distanceToPlaySound * distanceToPlaySound)
            {
                _audio.Stop();
            }
        }
    }

    void PlaySound()
    {
        _audio.clip = ResourcesController._Instance.helicopterSound;
        _audio.Play();
        _audio.loop = true;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (SceneController.Instance._missionManager.ZombieMissionCompleted && SceneController.Instance._missionManager.ExapleMissionCompleted)
            {
                // Contact ends the level only when both missions are complete.
                FlyAway();
            }
            else
            {
                if (!CommentIsShown)
                {

                    GetComment(CommentType.missionUnfinished);
                    CommentIsShown = true;
                    Invoke("SetCommentIsShownFalse", 2);
                }
            }
        }
    }

    void SetCommentIsShownFalse()
    {
        CommentIsShown = false;
    }

    void FlyAway()
    {
        SceneController.Instance._playerController.InHelicopter = true;
        // Parented to the helicopter's first child, so the hidden player's transform follows the
        // fly-away animation.
        SceneController.Instance._playerController.gameObject.transform.parent = this.transform.GetChild(0).transform;
        SceneController.Instance._playerController.gameObject.SetActive(false);
        SoundManager.Instance.PlayOneShot(ResourcesController._Instance.winSound);
        _anim.SetTrigger("flyaway");
        // The win is reported 2 seconds after the animation trigger.
        Invoke("SetupWonLevel", 2f);
    }

    void SetupWonLevel()
    {
        SceneController.Instance.LevelIsWon();
        _audio.Stop();
    }

    

        public enum CommentType
    {
        missionUnfinished,
        JumpToTheChopper
    }

    public void GetComment(CommentType _commentType)
    {
        // Comment objects come from playerBulletPool; when none is available, no comment is shown.
        var item = SceneController.Instance.playerBulletPool.getComment();
        if (item == null)
        {
            return;
        }
        // Placed 1.5 units above the helicopter.
        item.transform.position = transform.position+new Vector3(0, 1.5f, 0);

        switch (_commentType)
        {
            case CommentType.missionUnfinished:
                {
                    item.GetComponent<CommentController>().commentText.text = ResourcesController._Instance.GetMissionUnfinishedCommentsText();
                }
                break;
            case CommentType.JumpToTheChopper:
                {
                    item.GetComponent<CommentController>().commentText.text = ResourcesController._Instance.GetMissionIsFinishedCommentsText();
                }
                break;
        }

    }

}
