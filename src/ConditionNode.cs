/*
 * Behaviour-tree leaf whose condition is checkHealth, bound through Init. Evaluate inverts the
 * condition's result. Init must run before Evaluate, because nodeReturn stays null until then.
 */
using UnityEngine;

public class ConditionNode : Node
{

    public void Init()
    {
        nodeReturn = new NodeReturn(checkHealth);
    }
    private NodeReturn nodeReturn;

    /// <summary>
    /// Logs "dead" and always returns FAILURE, so Evaluate always yields SUCCESS.
    /// </summary>
    public NodeStates checkHealth()
    {
        Debug.Log("dead");


        return NodeStates.FAILURE;
    }

    public override NodeStates Evaluate()
    {
        // The delegate's result is inverted: FAILURE becomes SUCCESS.
        switch (nodeReturn())
        {
            case NodeStates.FAILURE:
                m_nodeState = NodeStates.SUCCESS;
                return m_nodeState;
               
            case NodeStates.SUCCESS:
                m_nodeState = NodeStates.FAILURE;
                return m_nodeState;
                
            case NodeStates.RUNNING:
                m_nodeState = NodeStates.RUNNING;
                return m_nodeState;
        }

        // Reached only for values outside the three states, which are reported as SUCCESS.
        m_nodeState = NodeStates.SUCCESS;
        return m_nodeState;
    }
}
