using UnityEngine;

/// <summary>
/// The story's listener: puts the messages of GameInputMessageGeneratorSP into the hero's buffered
/// input. Unlike the race's listener it keeps the other inputs, so the hero can run and attack at
/// once.
/// </summary>
public class GameInputMessageListenerSP : MessageListener
{
	// Each input waits a tenth of a second in the buffer to be used.
	private void AddInput(string input, float value)
	{
		if (m_TargetBufferedInput != null)
		{
			m_TargetBufferedInput.AddInput(input, 0.1f, value);
		}
	}

	private void MoveForward(float value)
	{
		AddInput("MoveForward", value);
	}

	private void MoveUp(float value)
	{
		AddInput("MoveUp", value);
	}

	private void Jump()
	{
		AddInput("Jump", 0.0f);
	}

	private void Interact()
	{
		AddInput("Interact", 0.0f);
	}

	private void InteractContinue()
	{
		AddInput("InteractContinue", 0.0f);
	}

	private void AttackCombo()
	{
		AddInput("AttackCombo", 0.0f);
	}

	private void Kick()
	{
		AddInput("Kick", 0.0f);
	}

	private void Shoot()
	{
		AddInput("Shoot", 0.0f);
	}
}
