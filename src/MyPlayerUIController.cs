/*
 * Holds on-screen input state. Button callbacks set the direction or send state requests to the
 * player; FireIsPressed and CrawlIsPressed are set from outside. Each Update pushes direction,
 * firing and crawl to the player, and once the player is DEAD it stops the player and disables
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPlayerUIController : MonoBehaviour
{
    public MyPlayerController player;
    public bool IsPressed;
    public bool FireIsPressed;
    public bool CrawlIsPressed;
    public float X;

    private void Start()
    {
        X = 0;
        player = GetComponent<MyPlayerController>();
    }

    public void MoveForward()
    {
        X = 1;
        IsPressed = true;
    }

    public void MoveBack()
    {
        X = -1;
        IsPressed = true;
    }

    public void NoMove()
    {
        // Clears the direction but leaves IsPressed set.
        X = 0;
    }

    public void Jump()
    {
        player.OnStateChange(MyCharacterController.CharacterStates.JUMP);
    }

    public void Attack()
    {
        player.OnStateChange(MyCharacterController.CharacterStates.ATTACK);
    }

    public void Idle()
    {
        NoMove();
        player.OnStateChange(MyCharacterController.CharacterStates.IDLE);
    }

    public void Hit()
    {
        player.OnStateChange(MyCharacterController.CharacterStates.HIT);
    }
    public void Attack_2()
    {
        player.OnStateChange(MyCharacterController.CharacterStates.ATTACK);
    }
    public void Update()
    {
        if (player.currentState == MyCharacterController.CharacterStates.DEAD)
        {
            player.IsFiring = false;
            player.SetVelocityX(0);
            // Disabled after stopping, so the dead player gets no further input.
            this.enabled = false;
            return;
        }
        player.SetVelocityX(X);
        // Firing and crawl are set every frame, and the player's setters decide whether each
        // request is allowed.
        if (FireIsPressed)
        {
            player.IsFiring = true;
        }
        else
        {
            player.IsFiring = false;
        }
        if (CrawlIsPressed)
        {
            player.IsCrawl = true;
        }
        else
        {
            player.IsCrawl = false;
        }
    }
       
}
