using System.Collections.Generic;

namespace BTAI
{
	/// <summary>
	/// A node of the tree; each tick gives a BTState.
	/// </summary>
	public abstract class BTNode
	{
		public abstract BTState Tick();
	}

	/// <summary>
	/// A node with children. A child that gives Continue is resumed on the next tick, so the
	/// children before it are not run again.
	/// </summary>
	public abstract class Branch : BTNode
	{
		protected List<BTNode> children = new List<BTNode>();
		protected int activeChild;
		// True while a child is left waiting with Continue.
		protected bool started;

		public Branch OpenBranch(params BTNode[] nodes)
		{
			children.AddRange(nodes);
			return this;
		}

		/// <summary>
		/// Runs the children from the active one on, going to the next in the same tick. A child
		/// giving stopOn or Abort resets the branch and its result is passed up; atEnd after the last
		/// child.
		/// </summary>
		protected BTState RunChildren(BTState stopOn, BTState atEnd)
		{
			while (activeChild < children.Count)
			{
				int i = activeChild;
				BTState result = children[i].Tick();
				started = result == BTState.Continue;
				if (started)
				{
					return result;
				}
				if (result == stopOn || result == BTState.Abort)
				{
					ResetChildren();
					return result;
				}
				activeChild = i + 1;
			}
			activeChild = 0;
			return atEnd;
		}

		/// <summary>
		/// Sends this branch and every branch below it back to its first child.
		/// </summary>
		public void ResetChildren()
		{
			activeChild = 0;
			started = false;
			foreach (BTNode child in children)
			{
				Branch branch = child as Branch;
				if (branch != null)
				{
					branch.ResetChildren();
				}
			}
		}
	}

	/// <summary>
	/// Runs its children one after the other, each to its end whatever its result, and succeeds
	/// after the last.
	/// </summary>
	public class Block : Branch
	{
		public override BTState Tick()
		{
			return RunChildren(BTState.Abort, BTState.Success);
		}
	}

	/// <summary>
	/// A Block whose condition is tested when it starts; when it fails, so does the If.
	/// </summary>
	public class If : Block
	{
		private System.Func<bool> condition;

		public If(System.Func<bool> condition)
		{
			this.condition = condition;
		}

		public override BTState Tick()
		{
			if (!started && !condition())
			{
				return BTState.Failure;
			}
			return base.Tick();
		}
	}

	/// <summary>
	/// A Block that an Abort below terminates: it then gives Abort on every tick until resumed.
	/// </summary>
	public class Root : Block
	{
		public bool isTerminated;

		public override BTState Tick()
		{
			if (isTerminated)
			{
				return BTState.Abort;
			}
			BTState result = base.Tick();
			if (result == BTState.Abort)
			{
				isTerminated = true;
			}
			return result;
		}
	}

	/// <summary>
	/// Runs its children in order, going on to the next in the same tick after a Success. A Failure
	/// or an Abort resets it and is passed up; Success when the last child succeeds.
	/// </summary>
	public class Sequence : Branch
	{
		public override BTState Tick()
		{
			return RunChildren(BTState.Failure, BTState.Success);
		}
	}

	/// <summary>
	/// Runs its children in order until one gives Success or Continue; Failure when all fail or
	/// when it has none. With shuffle the order is drawn anew each time it starts over.
	/// </summary>
	public class Selector : Branch
	{
		private bool shuffle;

		public Selector(bool shuffle)
		{
			this.shuffle = shuffle;
		}

		public override BTState Tick()
		{
			if (!started && shuffle)
			{
				for (int i = children.Count - 1; i > 0; i--)
				{
					int j = UnityEngine.Random.Range(0, i + 1);
					BTNode node = children[i];
					children[i] = children[j];
					children[j] = node;
				}
			}
			return RunChildren(BTState.Success, BTState.Failure);
		}
	}

	/// <summary>
	/// Ticks every child once per tick, in order. An Abort stops that tick and terminates the
	/// parallel until Resume.
	/// </summary>
	public class Parallel : Branch
	{
		private bool isTerminated;

		public override BTState Tick()
		{
			if (isTerminated)
			{
				return BTState.Abort;
			}
			for (int i = 0; i < children.Count; i++)
			{
				if (children[i].Tick() == BTState.Abort)
				{
					isTerminated = true;
					return BTState.Abort;
				}
			}
			return BTState.Continue;
		}

		/// <summary>
		/// Clears the termination of this parallel and of the roots below it, and resets the
		/// children.
		/// </summary>
		public void Resume()
		{
			isTerminated = false;
			foreach (BTNode child in children)
			{
				Root root = child as Root;
				if (root != null)
				{
					root.isTerminated = false;
				}
			}
			ResetChildren();
		}
	}
}
