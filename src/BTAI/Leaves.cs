using UnityEngine;

namespace BTAI
{
	/// <summary>
	/// Runs its action and succeeds.
	/// </summary>
	public class Call : BTNode
	{
		private System.Action action;

		public Call(System.Action action)
		{
			this.action = action;
		}

		public override BTState Tick()
		{
			action();
			return BTState.Success;
		}
	}

	public class Condition : BTNode
	{
		private System.Func<bool> condition;

		public Condition(System.Func<bool> condition)
		{
			this.condition = condition;
		}

		public override BTState Tick()
		{
			return condition() ? BTState.Success : BTState.Failure;
		}
	}

	/// <summary>
	/// Gives Continue until Time.time has moved on by seconds from its first tick, then Success.
	/// </summary>
	public class Wait : BTNode
	{
		private float seconds;
		private float future = -1;

		public Wait(float seconds)
		{
			this.seconds = seconds;
		}

		public override BTState Tick()
		{
			if (future < 0)
			{
				future = Time.time + seconds;
			}
			if (Time.time >= future)
			{
				future = -1;
				return BTState.Success;
			}
			return BTState.Continue;
		}
	}

	/// <summary>
	/// Sets the animator trigger, or resets it when set is false, and succeeds.
	/// </summary>
	public class Trigger : BTNode
	{
		private Animator animator;
		private int id;
		private bool set;

		public Trigger(Animator animator, string name, bool set)
		{
			this.animator = animator;
			id = Animator.StringToHash(name);
			this.set = set;
		}

		public override BTState Tick()
		{
			if (set)
			{
				animator.SetTrigger(id);
			}
			else
			{
				animator.ResetTrigger(id);
			}
			return BTState.Success;
		}
	}

	/// <summary>
	/// Gives Continue until the layer's current state is the named one, then Success.
	/// </summary>
	public class WaitForAnimatorState : BTNode
	{
		private Animator animator;
		private int id;
		private int layer;
		protected BTState otherwise = BTState.Continue;

		public WaitForAnimatorState(Animator animator, string state, int layer)
		{
			this.animator = animator;
			id = Animator.StringToHash(state);
			this.layer = layer;
		}

		public override BTState Tick()
		{
			return animator.GetCurrentAnimatorStateInfo(layer).shortNameHash == id ? BTState.Success : otherwise;
		}
	}

	/// <summary>
	/// Success when the layer's current state is the named one, else Failure.
	/// </summary>
	public class CheckAnimatorState : WaitForAnimatorState
	{
		public CheckAnimatorState(Animator animator, string state, int layer) : base(animator, state, layer)
		{
			otherwise = BTState.Failure;
		}
	}

	/// <summary>
	/// Gives Abort, which terminates the root above it.
	/// </summary>
	public class Terminate : BTNode
	{
		public override BTState Tick()
		{
			return BTState.Abort;
		}
	}
}
