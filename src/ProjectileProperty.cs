using System;
using UnityEngine;

[Serializable]
public class ProjectileProperty
{
	// How fast the projectile will go in game units adjusted to the game scale.
	public float m_ProjectileInitialSpeed = 25.0f;

	// Does the projectile get destroyed on collision?
	public bool m_DestroyOnCollision = true;

	/// <summary>
	/// This has the same 1.5 default as GameParticleProperty.m_GameParticleMaxTime.
	/// </summary>
	public float m_ProjectileMaxTime = 1.5f;
}
