using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// States get the IDs 0, 1, 2 ... in the order they are added. While CanChangeState is true, Update
/// asks the transitions in the order they were added and the first non-null answer becomes the
/// current state (end of the old one, then begin of the new one); then the current state updates.
/// </summary>
public class StateMachine
{
	public delegate void BeginStateFunction(State prvState, State newState);
	public delegate void UpdateStateFunction(State currState, float deltaTime);
	public delegate void EndStateFunction(State endingState, State newState);
	public delegate State TransitionFunction(State currState);

	// The concrete state: a name and ID with the three functions it runs.
	private class MachineState : State
	{
		public BeginStateFunction m_Begin;
		public UpdateStateFunction m_Update;
		public EndStateFunction m_End;

		public MachineState(string name, uint uniqueID) : base(name, uniqueID)
		{
		}
	}

	// Reported as the current or previous state while there is none.
	private const uint NoState = uint.MaxValue;

	private List<MachineState> m_States = new List<MachineState>();
	private List<TransitionFunction> m_Transitions = new List<TransitionFunction>();
	private MachineState m_CurrentState;
	private MachineState m_PreviousState;
	private bool m_CanChangeState = true;

	public bool CanChangeState
	{
		get { return m_CanChangeState; }
		set { m_CanChangeState = value; }
	}

	/// <summary>
	/// The ID of the current state. Setting it switches to that state, if changes are allowed.
	/// </summary>
	public uint CurrentState
	{
		get { return m_CurrentState != null ? m_CurrentState.ID : NoState; }
		set
		{
			if (m_CanChangeState && value < m_States.Count)
			{
				ChangeState(m_States[(int)value]);
			}
		}
	}

	public uint PreviousState
	{
		get { return m_PreviousState != null ? m_PreviousState.ID : NoState; }
	}

	public State AddNewState(string name, BeginStateFunction begin, UpdateStateFunction update, EndStateFunction end)
	{
		MachineState state = new MachineState(name, (uint)m_States.Count);
		state.m_Begin = begin;
		state.m_Update = update;
		state.m_End = end;
		m_States.Add(state);
		return state;
	}

	public void AddNewTransition(TransitionFunction transition)
	{
		m_Transitions.Add(transition);
	}

	public void Update(float deltaTime)
	{
		if (m_CanChangeState)
		{
			foreach (TransitionFunction transition in m_Transitions)
			{
				State nextState = transition(m_CurrentState);
				if (nextState != null)
				{
					if (nextState != m_CurrentState)
					{
						ChangeState((MachineState)nextState);
					}
					break;
				}
			}
		}
		if (m_CurrentState != null && m_CurrentState.m_Update != null)
		{
			m_CurrentState.m_Update(m_CurrentState, deltaTime);
		}
	}

	private void ChangeState(MachineState newState)
	{
		MachineState oldState = m_CurrentState;
		if (oldState != null && oldState.m_End != null)
		{
			oldState.m_End(oldState, newState);
		}
		m_PreviousState = oldState;
		m_CurrentState = newState;
		if (newState.m_Begin != null)
		{
			newState.m_Begin(oldState, newState);
		}
	}
}
