using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps named commands with a value for a short time, so a state can pick one up on a later frame.
/// An input lasts for its duration, and at least through the updates of the frame after it was
/// added, whatever order the components update in.
/// </summary>
public class BufferedInput : MonoBehaviour
{
	private class BufferedCommand
	{
		public float m_TimeLeft;
		public float m_Value;
		public bool m_AddedThisFrame;
	}

	private Dictionary<string, BufferedCommand> m_Inputs = new Dictionary<string, BufferedCommand>();
	private List<string> m_Expired = new List<string>();

	public void AddInput(string name, float duration, float value)
	{
		BufferedCommand command;
		if (!m_Inputs.TryGetValue(name, out command))
		{
			command = new BufferedCommand();
			m_Inputs[name] = command;
		}
		command.m_TimeLeft = duration;
		command.m_Value = value;
		command.m_AddedThisFrame = true;
	}

	public bool CheckInput(string name)
	{
		return m_Inputs.ContainsKey(name);
	}

	public bool CheckInput(string name, out float value)
	{
		BufferedCommand command;
		if (m_Inputs.TryGetValue(name, out command))
		{
			value = command.m_Value;
			return true;
		}
		value = 0.0f;
		return false;
	}

	public void RemoveInput(string name)
	{
		m_Inputs.Remove(name);
	}

	public void ClearAllInputs()
	{
		m_Inputs.Clear();
	}

	// Runs after every Update of the frame, so all of them have seen the inputs still alive.
	private void LateUpdate()
	{
		m_Expired.Clear();
		foreach (KeyValuePair<string, BufferedCommand> input in m_Inputs)
		{
			input.Value.m_TimeLeft -= Time.deltaTime;
			if (input.Value.m_TimeLeft <= 0.0f && !input.Value.m_AddedThisFrame)
			{
				m_Expired.Add(input.Key);
			}
			input.Value.m_AddedThisFrame = false;
		}
		foreach (string name in m_Expired)
		{
			m_Inputs.Remove(name);
		}
	}
}
