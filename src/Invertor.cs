/*
 * Decorator node that evaluates its single child, swaps SUCCESS and FAILURE, passes RUNNING
 * through and stores the result as its own state.
 */
using UnityEngine;

public class Invertor : Node
{
    private Node m_node;


    public Invertor(Node node)
    {
        m_node = node;
    }
    public Node node
    {
        get { return m_node; }
    }
    public override NodeStates Evaluate()
    {
        switch (m_node.Evaluate())
        {
            case NodeStates.SUCCESS:
                m_nodeState = NodeStates.FAILURE;
                return m_nodeState;
                
            case NodeStates.FAILURE:
                m_nodeState = NodeStates.SUCCESS;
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
