using UnityEngine;

/// <summary>
/// What an animation event hands its Actor (as the event's object): the speed the clip moves the
/// character at from here on, whether the clip ended, and whether the attack hitboxes go on or off.
/// </summary>
public class AnimEventData : ScriptableObject
{
	public enum AttackState
	{
		eAS_None,
		eAS_AttackStart,
		eAS_AttackEnd,
	}

	public bool m_AnimationEnd;
	public float m_TranslationSpeed;
	public AttackState m_CurrentState;
}
