using UnityEngine;

/// <summary>
/// The attacking hitbox of a Projectile; unlike a limb it is always on.
/// </summary>
public class Bullet : Attacker
{
	protected override void Awake()
	{
		base.Awake();
		m_DefaultEnabled = true;
	}
}
