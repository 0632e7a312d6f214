/*
 * Wraps a delegate as a behaviour-tree leaf. Each Evaluate call runs the delegate, stores its
 * result as the node's state and returns that result.
 */
using UnityEngine;

public class ActionNode : Node
{
    public delegate NodeStates ActionNodeDelegate();


    private ActionNodeDelegate m_action;
    public ActionNode(ActionNodeDelegate action) : base()
    {
        m_action = action;
    }

    /// <summary>
    /// The delegate runs on every call. A result outside SUCCESS, FAILURE and RUNNING is stored and
    /// returned as FAILURE.
    /// </summary>
    public override NodeStates Evaluate()
    {
        switch (m_action())
        {
            case NodeStates.SUCCESS:
                m_nodeState = NodeStates.SUCCESS;
                return m_nodeState;
              
            case NodeStates.FAILURE:
                m_nodeState = NodeStates.FAILURE;
                return m_nodeState;
                
            case NodeStates.RUNNING:
                m_nodeState = NodeStates.RUNNING;
                return m_nodeState;
            default:
                m_nodeState = NodeStates.FAILURE;
                return m_nodeState;
        }
    }
}
