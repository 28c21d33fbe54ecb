using UnityEngine;

/// <summary>
/// Anything that takes part in combat: it is hit through its Defender hitboxes, hits through its
/// Attacker hitboxes, and hears its animation events.
/// </summary>
public abstract class Actor : MonoBehaviour
{
	// Cleared whenever a hitbox is switched by hand; SetToDefaultEnabledAllActorTriggerBase then resets them all.
	protected bool m_AllActorTriggerBaseSetToDefault;

	private ActorTriggerBase[] m_ActorTriggerBases;

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	public abstract bool CanAttack(Actor attacker);

	public abstract bool Attacked(Actor attacker, Attacker attackerBody, Defender bodyPartGotHit, float damage);

	public abstract void CurrentAttackBlocked(Actor defender, Defender bodyPartGotHit);

	public abstract void CurrentAttackConnected(Actor defender, Defender bodyPartGotHit);

	public abstract void OnAnimEvent(AnimEventData data);

	public abstract void OnInteractingObject(InteractiveObject intObject);

	public virtual float GetDamageMultiplier()
	{
		return 1.0f;
	}

	public virtual uint GetCurrentAttackType()
	{
		return (uint)GameAttackType.AttackType.eAT_Default;
	}

	public virtual uint GetCurrentBlockType()
	{
		return (uint)GameBlockType.BlockType.eBT_Default;
	}

	public virtual string GetCurrStateString()
	{
		return string.Empty;
	}

	// Switches every hitbox of the given type (or a type derived from it) on or off.
	public void SetEnableActorTriggerBase(System.Type type, bool enable)
	{
		foreach (ActorTriggerBase trigger in ActorTriggerBases)
		{
			if (type.IsInstanceOfType(trigger))
			{
				trigger.Enabled = enable;
			}
		}
		m_AllActorTriggerBaseSetToDefault = false;
	}

	public void SetToDefaultEnabledAllActorTriggerBase()
	{
		if (m_AllActorTriggerBaseSetToDefault)
		{
			return;
		}
		foreach (ActorTriggerBase trigger in ActorTriggerBases)
		{
			trigger.Enabled = trigger.m_DefaultEnabled;
		}
		m_AllActorTriggerBaseSetToDefault = true;
	}

	private ActorTriggerBase[] ActorTriggerBases
	{
		get
		{
			if (m_ActorTriggerBases == null)
			{
				m_ActorTriggerBases = GetComponentsInChildren<ActorTriggerBase>(true);
			}
			return m_ActorTriggerBases;
		}
	}
}
