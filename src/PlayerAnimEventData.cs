using UnityEngine;

/// <summary>
/// The hero's animation event data: besides the common data it can start or stop an upward push
/// and moving in the air, and it names the attack and block types of the clip.
/// </summary>
public class PlayerAnimEventData : AnimEventData
{
	public enum EventDataState
	{
		eEDS_None,
		eEDS_Start,
		eEDS_Stop,
	}

	public EventDataState m_ProjectUp;
	public EventDataState m_TranslateInAir;
	public float m_UpSpeed;
	public GameAttackType.AttackType m_AttackType;
	public GameBlockType.BlockType m_BlockType;
}
