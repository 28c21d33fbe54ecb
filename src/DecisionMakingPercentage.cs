using UnityEngine;

/// <summary>
/// The bot's dice. Every m_DecisionTime seconds Update rolls each decision against its percentage;
/// a decision asked for in between gets the last roll, so the bot keeps its mind for a while.
/// </summary>
[System.Serializable]
public class DecisionMakingPercentage
{
	public enum DecisionTypes
	{
		Jump,
		Slide,
		ThrowShurikenCameraFrustum,
		ThrowShurikenIdeal,
		ThrowShurikenOnLine,
		ThrowBlackHoleCameraFrustum,
		ThrowBlackHoleIdeal,
		ThrowBlackHoleOnLine,
		ThrowFreezeMineCamreaFrustum,
		ThrowFreezeMineIdeal,
		ThrowFreezeMineOnLine,
		ThrowForcePunchCameraFrustum,
		ThrowForcePunchIdeal,
		ThrowForcePunchOnLine
	}

	// Traversal chances in percent; GameAIMessageGenerator changes them with the distance to the player.
	public float jumpPercentage = 90;
	public float forwardPercentage = 90;
	public float backwardPercentage = 90;
	public float slidePercentage = 90;

	// Gadget chances in percent: opponent close and on screen, in line but farther, not in line.
	private float m_GadgetCameraFrustumPercentage = 50;
	private float m_GadgetIdealPercentage = 20;
	private float m_GadgetOnLinePercentage = 10;

	// Thug in front: jump over it or slide under it.
	private float m_ThugJumpPercentage = 50;
	private float m_ThugSlidePercentage = 50;

	private float m_DecisionTime = 0.5f;

	private bool[] m_Decisions;
	private float m_DecisionTimeLeft;
	private ProbabilityGroup<int> m_ThugDecision;

	public void Initialize()
	{
		m_Decisions = new bool[System.Enum.GetValues(typeof(DecisionTypes)).Length];
		m_ThugDecision = new ProbabilityGroup<int>();
		m_ThugDecision.AddObject(1, m_ThugJumpPercentage);
		m_ThugDecision.AddObject(2, m_ThugSlidePercentage);
		m_ThugDecision.GenerateProbabilityData();
		RollDecisions();
	}

	public void Update()
	{
		m_DecisionTimeLeft -= Time.deltaTime;
		if (m_DecisionTimeLeft <= 0.0f)
		{
			RollDecisions();
		}
	}

	public void MakeTraversalDecision(ref bool decision, DecisionTypes type)
	{
		decision = m_Decisions[(int)type];
	}

	public void MakeGadgetDecision(ref bool decision, DecisionTypes type)
	{
		decision = m_Decisions[(int)type];
	}

	// 1 to jump over the thug, 2 to slide under it.
	public int MakeThugDecision()
	{
		return m_ThugDecision.GetRandomObject();
	}

	private void RollDecisions()
	{
		for (int i = 0; i < m_Decisions.Length; ++i)
		{
			m_Decisions[i] = Random.value * 100.0f < GetPercentage((DecisionTypes)i);
		}
		m_DecisionTimeLeft = m_DecisionTime;
	}

	private float GetPercentage(DecisionTypes type)
	{
		switch (type)
		{
		case DecisionTypes.Jump:
			return jumpPercentage;
		case DecisionTypes.Slide:
			return slidePercentage;
		case DecisionTypes.ThrowShurikenCameraFrustum:
		case DecisionTypes.ThrowBlackHoleCameraFrustum:
		case DecisionTypes.ThrowFreezeMineCamreaFrustum:
		case DecisionTypes.ThrowForcePunchCameraFrustum:
			return m_GadgetCameraFrustumPercentage;
		case DecisionTypes.ThrowShurikenIdeal:
		case DecisionTypes.ThrowBlackHoleIdeal:
		case DecisionTypes.ThrowFreezeMineIdeal:
		case DecisionTypes.ThrowForcePunchIdeal:
			return m_GadgetIdealPercentage;
		default:
			return m_GadgetOnLinePercentage;
		}
	}
}
