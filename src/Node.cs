/*
 * Abstract behaviour-tree node. Subclasses implement Evaluate and store their last result in
 * m_nodeState, which nodeState exposes read-only.
 */
using UnityEngine;

[System.Serializable]
public abstract class Node
{

    public delegate NodeStates NodeReturn();

    protected NodeStates m_nodeState;
    public abstract NodeStates Evaluate();
    public NodeStates nodeState
    {
        get { return m_nodeState; }
    }
}
