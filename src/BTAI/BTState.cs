/*
 * Result values a behaviour-tree node can report to its parent.
 */
namespace BTAI
{
	public enum BTState
	{
		Failure,
		Success,
		Continue,
		Abort
	}
}
