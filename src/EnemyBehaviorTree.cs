/*
 * Builds a one-level behaviour tree at start: a Selector over the death ConditionNode. Update
 * evaluates it once per frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBehaviorTree : MonoBehaviour
{

    public Selector level_1;

    List<Node> level_1_nodes = new List<Node>();

    public ConditionNode deathState = new ConditionNode();

    [SerializeField]
    public test fff;

    [System.Serializable]
    public class test : ScriptableObject
    {
        public List<GameObject> ttt = new List<GameObject>();
    }
    // Use this for initialization
    void Start()
    {
        // The Selector keeps this list by reference. The deathState added afterwards is therefore
        // still evaluated.
        level_1 = new Selector(level_1_nodes);

        // Init binds the condition's delegate. Without it, the first Update would call a null
        // delegate.
        deathState.Init();
        level_1_nodes.Add(deathState);

        fff = ScriptableObject.CreateInstance<test>();
    }

    // Update is called once per frame
    void Update()
    {
        level_1.Evaluate();
    }

   

}
