using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A hitbox that deals damage: while enabled it hits each actor it touches once, through that
/// actor's Defender, and tells its own actor whether the hit connected or was blocked.
/// </summary>
public class Attacker : ActorTriggerBase
{
	public float m_Damage = 10.0f;

	// Actors already hit since this hitbox was last enabled.
	private List<Actor> m_ActorsHit = new List<Actor>();

	protected override void Update()
	{
		base.Update();
		if (!Enabled)
		{
			m_ActorsHit.Clear();
		}
	}

	protected void OnTriggerEnter(Collider other)
	{
		Hit(other);
	}

	protected void OnTriggerStay(Collider other)
	{
		Hit(other);
	}

	private void Hit(Collider other)
	{
		if (!Enabled || m_ParentActorAttachedTo == null)
		{
			return;
		}
		Defender defender = other.GetComponent<Defender>();
		if (defender == null || defender.m_ParentActorAttachedTo == null ||
			defender.m_ParentActorAttachedTo == m_ParentActorAttachedTo ||
			m_ActorsHit.Contains(defender.m_ParentActorAttachedTo) ||
			!defender.CanAttack(m_ParentActorAttachedTo))
		{
			return;
		}
		Actor defenderActor = defender.m_ParentActorAttachedTo;
		m_ActorsHit.Add(defenderActor);
		if (defender.Attacked(m_ParentActorAttachedTo, this, m_Damage * m_ParentActorAttachedTo.GetDamageMultiplier()))
		{
			m_ParentActorAttachedTo.CurrentAttackConnected(defenderActor, defender);
		}
		else
		{
			m_ParentActorAttachedTo.CurrentAttackBlocked(defenderActor, defender);
		}
	}
}
