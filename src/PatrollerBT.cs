using BTAI;
using UnityEngine;

public class PatrollerBT : EnemyBehavior
{
    /// <summary>
    /// The tree is a single empty selector under the root.
    /// </summary>
    public override void LoadBehavior()
    {
        aiRoot.
            OpenBranch(
                BT.Selector().OpenBranch());

    }
}
