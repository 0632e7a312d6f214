using UnityEngine;
using BTAI;

/// <summary>
/// Base for AI-driven enemies: subclasses build the tree in LoadBehavior, and it is ticked once per
/// frame.
/// </summary>
public class EnemyBehavior : MonoBehaviour
{

    public string DebugInfo;
    public bool debug = false;

    //AI behavior tree
    public BTAI.Parallel aiRoot = BT.ParallelRoot();

    //Other reference components
    protected MyEnemyController enemy;
   
    void Start()
    {
        //reference to components :
        enemy = GetComponent<MyEnemyController>();
     
        // The enemy reference is assigned first so the behaviour tree built here can use it.
        LoadBehavior();
    }

    void Update()
    {
        if (debug)
        {
            // Reset every frame so DebugInfo only shows what the tick below writes.
            DebugInfo = "";
        }

        //Evaluate Behavior Tree
        aiRoot.Tick();
    }

    public virtual void LoadBehavior()
    {
      
    }

   
}
