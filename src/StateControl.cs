/*
 * Plays a step sound when the player's animator enters the state whose short name hash equals the
 * player's configured landing id.
 */
using UnityEngine;

public class StateControl : StateMachineBehaviour
{
    public MyPlayerController _PLAYER;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       _PLAYER = SceneController.Instance._playerController;
        if (stateInfo.shortNameHash == _PLAYER._animationSettings.landingId)
        {
            _PLAYER._charSound.PlaySingle(ResourcesController._Instance.step_1);
        }
    }
}
