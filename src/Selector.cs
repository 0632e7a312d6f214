/*
 * Selector node. It evaluates its children in list order and returns the state of the first one
 * that succeeds or is still running. It returns FAILURE only when every child fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class Selector : Node
{

    protected List<Node> m_nodes = new List<Node>();
    public Selector(List<Node> nodes)
    {
        // The caller's list is kept by reference, not copied, so later additions are evaluated.
        m_nodes = nodes;
    }
    public override NodeStates Evaluate()
    {

        foreach (Node node in m_nodes)
        {
            switch (node.Evaluate())
            {
                case NodeStates.FAILURE:
                    continue;

                case NodeStates.SUCCESS:
                    m_nodeState = NodeStates.SUCCESS;
                    return m_nodeState;
                    
                case NodeStates.RUNNING:
                    m_nodeState = NodeStates.RUNNING;
                    return m_nodeState;
                    
                default:
                    continue;
            }
        }

        // An empty list also reaches this line and yields FAILURE.
        m_nodeState = NodeStates.FAILURE;
        return m_nodeState;


    }
}
