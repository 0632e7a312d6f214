/*
 * Builds behaviour tree nodes, one new node per call, so that a tree can be written as one nested
 * expression. The branch nodes made here are filled by chaining OpenBranch, which appends the
 * given children and returns the same branch.
 */
using UnityEngine;

namespace BTAI
{
	/// <summary>
	/// Factory for the behaviour tree nodes, so that a tree reads as one nested expression.
	/// </summary>
	public static class BT
	{
		/// <summary>
		/// Gives a Parallel, not a Root. It ticks every child on each tick and gives Continue until
		/// one of them aborts.
		/// </summary>
		public static Parallel ParallelRoot() { return new Parallel(); }
		public static Root Root() { return new Root(); }
		public static Sequence Sequence() { return new Sequence(); }
		public static Selector Selector(bool shuffle = false) { return new Selector(shuffle); }
		public static If If(System.Func<bool> condition) { return new If(condition); }
		public static Condition Condition(System.Func<bool> condition) { return new Condition(condition); }
		public static Call Call(System.Action action) { return new Call(action); }
		public static Wait Wait(float seconds) { return new Wait(seconds); }
		public static Trigger Trigger(Animator animator, string name, bool set = true) { return new Trigger(animator, name, set); }
		public static WaitForAnimatorState WaitForAnimatorState(Animator animator, string state, int layer) { return new WaitForAnimatorState(animator, state, layer); }
		public static CheckAnimatorState CheckAnimatorState(Animator animator, string state, int layer) { return new CheckAnimatorState(animator, state, layer); }
		public static Terminate Terminate() { return new Terminate(); }
	}
}
