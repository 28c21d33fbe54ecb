using UnityEngine;

public class Defender : ActorTriggerBase
{
	// What percent of the damage is transferred to the parent Actor.
	public float m_PercentOfDamageReceive;

	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake();

		m_DefaultEnabled = true;
	}
	
	protected override void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
	}

	public virtual bool CanAttack(Actor attacker)
	{
		// A disabled defender, or one with no parent actor, never accepts or passes on hits.
		if ( Enabled && m_ParentActorAttachedTo != null)
		{
			return m_ParentActorAttachedTo.CanAttack( attacker );
		}
		return false;
	}

	public virtual bool Attacked(Actor attacker, Attacker attackerBody, float damage)
	{
		if (Enabled && m_ParentActorAttachedTo != null)
		{
			// Do the damage amount correctly.
			float dmgValue = (damage * m_PercentOfDamageReceive / 100);
			return m_ParentActorAttachedTo.Attacked(attacker, attackerBody, this, dmgValue);
		}
		return false;
	}
}
