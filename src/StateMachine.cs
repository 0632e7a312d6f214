/*
 * A small hierarchical state machine drives a garbage-cleaning behaviour. Start builds one
 * CleaningState machine holding a seeking state and a pick-up state, begins in seeking, and adds a
 * transition to pick-up that fires while its seeGarbage flag is set. Each frame the machine's
 * update either runs the current state's own action or, when one of that state's transitions
 * fires, gathers exit, transition and entry actions into its result. Update then invokes that
 * result. HSMBase holds per-state data and empty default behaviour, and HierarchicalStateMachine
 * tracks the current state and the level of each transition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    [SerializeField]public CleaningState _cleaningState;
    [SerializeField]public SeekGarbageState _seekGarbageState;
    [SerializeField]public PikUpGarbageState _pikUpGarbageState;

    [SerializeField]public SeekToPikUpGarbage _SeekToPikUpGarbageTransition;

    

    private void Start()
    {
        // Replaces any instances set in the Inspector, so the graph is always built here in code.
        _cleaningState = new CleaningState();
        _seekGarbageState = new SeekGarbageState();
        _pikUpGarbageState = new PikUpGarbageState();
        _cleaningState.states.Add(_seekGarbageState);
        _cleaningState.states.Add(_pikUpGarbageState);
        // currentState is assigned directly because the constructor copied initialState while it
        // was still null.
        _cleaningState.currentState = _seekGarbageState;
        _SeekToPikUpGarbageTransition = new SeekToPikUpGarbage();
        _SeekToPikUpGarbageTransition.targetState = _pikUpGarbageState;
        // Transitions belong to their source state; the machine only checks the current state's
        // list.
        _seekGarbageState.transitions.Add(_SeekToPikUpGarbageTransition);
        

    }

    private void Update()
    {
        _cleaningState.update();
        // The actions may be null when neither the state nor the machine supplied any.
        if (_cleaningState.result.actions != null)
        {
            _cleaningState.result.actions();
        }
    }

    public class State : HSMBase
    {

        public override List<HSMBase> GetStates()
        {
            return new List<HSMBase>();
        }

        /// <summary>
        /// Returns the state itself; GetStates gives an empty list because a plain state has no
        /// children.
        /// </summary>
        public HSMBase GetState()
        {
            return this;
        }
    }

    [Serializable]
    public class CleaningState : HierarchicalStateMachine
    {
    }

    [Serializable]
    public class SeekGarbageState : HSMBase
    {
        public override System.Action GetAction()
        {
            return delegate
            {
                Debug.Log("SeekGarbageState DO");
            };
        }

        /// <summary>
        /// HSMBase.update calls this lower-case getAction, so this override is what logs each frame
        /// while seeking.
        /// </summary>
        public override System.Action getAction()
        {
            return delegate
            {
                Debug.Log("SeekGarbageState DO");
            };
        }
    }

    [Serializable]
    public class PikUpGarbageState : HSMBase
    {
    }

    [Serializable]
    public abstract class Transition
    {
        /// <summary>
        /// Filled in by the code that builds the graph and handed back by getTargetState.
        /// </summary>
        public HSMBase targetState;

        /// <summary>
        /// In update, level 0 switches states within the same machine, a positive level leaves the
        /// current machine upward, and a negative level records the target's parent machine.
        /// </summary>
        public abstract int getLevel();

        public abstract bool isTriggered();

        public abstract HSMBase getTargetState();

        public abstract System.Action getAction();
    }

    [Serializable]
    public class SeekToPikUpGarbage : Transition
    {
        public override System.Action getAction()
        {
            return delegate
            {
                Debug.Log("SeekToPikUpGarbage");
            };
        }

        /// <summary>
        /// Always 0, so firing switches states inside the cleaning machine.
        /// </summary>
        public override int getLevel() => 0;

        public override HSMBase getTargetState()
        {
            return targetState;
        }

        public bool seeGarbage;

        public override bool isTriggered()
        {
            // Fires on every frame that seeGarbage stays true; nothing here clears the flag.
            if (seeGarbage)
                return true;
            return false;
        }
    }

    public class HSMBase
    {
       /// <summary>
       /// What one update passes up: the actions to run, a transition still to be handled higher
       /// up, and how many levels remain.
       /// </summary>
       public struct UpdateResult
        {
            public Action actions;
            public Transition transition;
            public int level;
        }

        public List<Transition> transitions = new List<Transition>();
        public virtual System.Action GetAction() => null;
        public virtual System.Action GetEntryAction() => null;
        public virtual System.Action GetExitAction() => null;

        public virtual List<Transition> GetTransitions() => transitions;
        public Action actions;
        public HSMBase targetState;
        public HSMBase targetMachine;
        public HSMBase parent;

        public virtual System.Action UpdateDown(HSMBase state, int level) => null;
        public Transition triggeredTransition;
        public UpdateResult result;

        public virtual Action getAction()
        {
            return null;
        }

        public virtual UpdateResult update()
        {
            // A leaf runs its own action immediately and also returns it in the result.
            result.actions = getAction();
            result.transition = null;
            result.level = 0;
            if (result.actions != null)
            {
                result.actions();
            }

            return result;
        }

        public virtual List<HSMBase> GetStates()
        {
            return new List<HSMBase>();
        }
    }

    public class HierarchicalStateMachine : HSMBase
    {
        public HSMBase initialState;
        public HSMBase currentState;

        public List<HSMBase> states = new List<HSMBase>();


        public HierarchicalStateMachine()
        {
            // Field initializers run first, so this copies initialState's default null; the
            // initial state must be set before the first update.
            currentState = initialState;
        }

        public override List<HSMBase> GetStates()
        {
            if (currentState != null)
            {
                return currentState.GetStates();
            }
            else
            {
                return null;
            }
        }

        public override UpdateResult update()
        {
            // Enters initialState lazily when no state is current, for example after a
            // positive-level exit cleared it.
            if (currentState == null)
            {
                currentState = initialState;
                currentState.GetEntryAction();
            }

            triggeredTransition = null;
            // Only the first triggered transition, in list order, is taken.
            foreach (Transition transition in currentState.GetTransitions())
            {
                if (transition.isTriggered())
                {
                    triggeredTransition = transition;
                    break;
                }
            }

            if (triggeredTransition != null)
            {
                result = new UpdateResult();
                result.actions = null;
                result.transition = triggeredTransition;
                result.level = triggeredTransition.getLevel();
            }
            else
            {
                // A fresh result, so last frame's actions are not run again; the leaf's own action
                // runs inside its update.
                result = new UpdateResult();
                currentState.update();
            }

            if (result.transition != null)
            {
                if (result.level == 0)
                {
                    // Action order: the old state's exit, the transition's action, the new state's
                    // entry, then the machine's own action.
                    targetState = result.transition.getTargetState();
                    result.actions += currentState.GetExitAction();
                    result.actions += result.transition.getAction();
                    result.actions += targetState.GetEntryAction();
                    currentState = targetState;
                    result.actions += GetAction();
                    result.transition = null;
                }
                else if (result.level > 0)
                {
                    // Leaving upward: the current state exits, is cleared, and the level drops by
                    // one for the parent to handle.
                    result.actions += currentState.GetExitAction();
                    currentState = null;
                    result.level--;
                }
                else
                {
                    targetState = result.transition.getTargetState();
                    // Only records which machine holds the target; the current state is not
                    // switched here.
                    targetMachine = targetState.parent;
                    result.actions += result.transition.getAction();
                    result.transition = null;
                }
            }
            else
            {
                // With no transition, this machine's own getAction is added to the fresh result.
                result.actions += getAction();
            }

            return result;
        }

        public override System.Action UpdateDown(HSMBase state, int level)
        {
            if (level > 0)
            {
                // Walks up to the parent first, so the parent's exit and entry actions come before
                // this machine's.
                actions = parent.UpdateDown(this, level - 1);
            }
            else
            {
                actions = null;
            }

            if (currentState != null)
            {
                // The old state's exit is queued before the new state's entry.
                actions += currentState.GetExitAction();
            }

            currentState = state;
            actions += state.GetEntryAction();

            return actions;
        }
    }
}
