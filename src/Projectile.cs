using UnityEngine;

/// <summary>
/// A shot: it flies along its forward at the initial speed, hits through its Bullet hitbox and is
/// gone when it hits (if so set) or when its time is up.
/// </summary>
public class Projectile : Actor
{
	public ProjectileProperty m_ProjectileProperty;

	private float m_TimeAlive;

	protected override void Update()
	{
		transform.position += transform.forward * m_ProjectileProperty.m_ProjectileInitialSpeed * Time.deltaTime;
		m_TimeAlive += Time.deltaTime;
		if (m_TimeAlive >= m_ProjectileProperty.m_ProjectileMaxTime)
		{
			Destroy(gameObject);
		}
	}

	// Projectiles can never be attacked.
	public override bool CanAttack(Actor attacker)
	{
		return false;
	}

	public override bool Attacked(Actor attacker, Attacker attackerBody, Defender bodyPartGotHit, float damage)
	{
		return false;
	}

	public override void CurrentAttackBlocked(Actor defender, Defender bodyPartGotHit)
	{
		CurrentAttackConnected(defender, bodyPartGotHit);
	}

	public override void CurrentAttackConnected(Actor defender, Defender bodyPartGotHit)
	{
		if (m_ProjectileProperty.m_DestroyOnCollision)
		{
			Destroy(gameObject);
		}
	}

	public override void OnAnimEvent(AnimEventData data)
	{
	}

	public override void OnInteractingObject(InteractiveObject intObject)
	{
	}
}
