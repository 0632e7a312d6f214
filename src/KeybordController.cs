/*
 * Keyboard input passed to MyPlayerUIController: space jumps, held arrows move, releasing an arrow
 * idles, and Left Alt holds fire.
 */
using UnityEngine;

public class KeybordController : MonoBehaviour
{
    public MyPlayerUIController _controller;

    void Start()
    {
        
    }

    void Update()
    {
       if( Input.GetKeyDown("space"))
        {
            _controller.Jump();
        }

        // With both arrows held, MoveForward and then MoveBack are both called in the same frame.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            _controller.MoveForward();
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            _controller.MoveBack();
        }

        // Releasing either arrow idles, even if the other arrow is still held.
        if (Input.GetKeyUp(KeyCode.LeftArrow)||Input.GetKeyUp(KeyCode.RightArrow))
        {
            _controller.Idle();
        }

        // FireIsPressed stays true from the press of Left Alt until its release.
        if (Input.GetKeyDown(KeyCode.LeftAlt))
        {
            _controller.FireIsPressed = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftAlt))
        {
            _controller.FireIsPressed = false;
        }
    }
}
