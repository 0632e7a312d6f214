/*
 * Animator state hook for a zombie's death: entering the state finds the ZombieController above
 * the animator and zeroes its velocity, and leaving the state disables that zombie's collider.
 */
using UnityEngine;

public class DeadBehaviour : StateMachineBehaviour
{
    public ZombieController _zombie; 

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
        _zombie = animator.GetComponentInParent<ZombieController>();
        _zombie._rigid.velocity = Vector2.zero;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _zombie._collider.enabled = false;
    }
}
