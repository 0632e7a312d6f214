/// <summary>
/// Result of a behaviour node evaluation.
/// </summary>
public enum NodeStates
{
    SUCCESS,
    FAILURE,
    RUNNING
}
