using BTAI;
using UnityEngine;

public class PatrollerBT : EnemyBehavior
{
    /// <summary>
    /// Death first, which terminates the tree; then, while nothing needs the enemy's attention, the
    /// patrol between PatrolPoint triggers; and with the player within distance, it stops, faces
    /// the player and fires while there are bullets, or reloads.
    /// </summary>
    public override void LoadBehavior()
    {
        aiRoot.
            OpenBranch(
                BT.Root().OpenBranch(
                    BT.Sequence().OpenBranch(
                        BT.Condition(enemy.IsDead),
                        BT.Call(enemy.OnDead),
                        BT.Terminate()
                    )),

                BT.Root().OpenBranch(
                    BT.Selector().OpenBranch(
                        BT.Sequence().OpenBranch(
                            BT.Condition(() => !enemy.ConditionSet()),
                            BT.Call(() => { if (enemy.changeDirection) { enemy.ChangeCurruntDirection(); } }),
                            BT.Call(enemy.Flip),
                            BT.Call(enemy.OnMovement)
                        ),
                        BT.Sequence().OpenBranch(
                            BT.Condition(enemy.PlayerDistaneControll),
                            BT.Call(enemy.OnIdle),
                            BT.Call(enemy.FlipToThePlayer),
                            BT.Selector().OpenBranch(
                                BT.Sequence().OpenBranch(
                                    BT.Condition(enemy.ThereAreAmmo),
                                    BT.Call(enemy.OnAttack)
                                ),
                                BT.Sequence().OpenBranch(
                                    BT.Condition(() => !enemy.ConditionReload()),
                                    BT.Call(() => enemy._weapon.isReloading = true),
                                    BT.Wait(1f),
                                    BT.Call(enemy.OnReLoad)
                                )))
                    ))
            );
    }
}
