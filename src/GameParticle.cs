using UnityEngine;

[System.Serializable]
public class GameParticleProperty
{
	public float					m_GameParticleMaxTime = 1.5f;
}

public class GameParticle : Actor
{
	// Various timers that the class needs
	enum GameParticleTimers
	{
		ePT_Death,
		ePT_Count
	}

	// Property of the class
	public GameParticleProperty						m_Property;

	// The actor that spawn this projectile.
	protected Actor									m_OwnerActor;

	/// <summary>
	/// ePT_Count sizes the array, giving one slot per timer in the enum.
	/// </summary>
	private SimpleTimerArray						m_Timers = new SimpleTimerArray((uint)GameParticleTimers.ePT_Count);

	protected void Awake()
	{
		m_Timers.ResetAllTimers();
	}

	protected override void Start ()
	{
		// The lifetime starts in Start, so a value set on m_Property after spawning but before the
		// first frame is still used.
		m_Timers.StartTimer((uint)GameParticleTimers.ePT_Death, m_Property.m_GameParticleMaxTime);
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		// The death check runs before this frame's time is added to the timers.
		if (m_Timers.IsTimeEnded((uint)GameParticleTimers.ePT_Death))
		{
			GameObject.Destroy(gameObject);
		}
		m_Timers.Update(Time.deltaTime);
	}

	/// <summary>
	/// Particles can never be attacked.
	/// </summary>
	public override bool CanAttack(Actor attacker)
	{
		return false;
	}

	/**  Attacked - called when the bullet hits the actor.
	 *   
	 *   attacker - actor that called the attack
	 *   attackerBody - what part of the attacker body did the hit came from
	 *   bodyPartGotHit - which body part was hit. 
	 *   damage - damage to apply to the baddy.
	 */
	public override bool Attacked(Actor attacker, Attacker attackerBody, Defender bodyPartGotHit, float damage)
	{
		// Every hit is reported as taken, and no state changes.
		return true;
	}
	
	public override void CurrentAttackBlocked(Actor defender, Defender bodyPartGotHit)
	{
		// not implemented.
	}
	
	public override void CurrentAttackConnected(Actor defender, Defender bodyPartGotHit)
	{
		// not implemented.
	}

	public override void OnAnimEvent(AnimEventData data)
	{
		// not implemented.
	}

	public override void OnInteractingObject(InteractiveObject intObject)
	{
		// not implemented
	}

	// Properties
	public Actor OwnerActor
	{	
		get{ return m_OwnerActor;}	
		set { m_OwnerActor = value; }
	}
}
