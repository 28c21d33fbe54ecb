/*
 * Two inspector-editable data containers for the player: float tuning values for movement, and
 * Transform slots used as anchor points. Neither class has any logic. The initializers are only
 * defaults, because Unity replaces them with whatever values are serialized in the scene or
 * prefab.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProperties
{
	public float m_playerStage1FallDistance;
	public float m_playerStage2FallDistance;

	// Speed Values
	public float m_PlayerSpeed = 10;
	public float m_PlayerJumpSpeed = 25;
	public float m_JumpForwardSpeed = 15;
	public float m_PlayerDoubleJumpSpeed = 15;
	/// <summary>
	/// This and the vault down speed are the only negative defaults, so their sign matters as well
	/// as their size.
	/// </summary>
	public float m_PlayerFallDownSpeed = -25;
	
	public float m_PlayerVaultSpeed = 11;
	public float m_PlayerVaultForwardSpeed = 11;
	public float m_PlayerVaultDownSpeed = -5;
	
	public float m_PlayerHorizontalWallRunUpSpeed = 10;
	public float m_PlayerHorizontalWallRunSpeed = 12;
	public float m_PlayerMaxHorizontalWallRunTime = 4;
	public float m_PlayerVerticalWallRunUpSpeed = 10;
	public float m_PlayerGroundSlideSpeed = 15;
	public float m_PlayerGroundSlideMaxTime = 2;
	
	public float m_PlayerWallHopUpSpeed = 20;
	public float m_PlayerLedgeGrabJumpSpeed = 20;
	public float m_PlayerRollSpeed = 4;
	
}

/// <summary>
/// Nothing here assigns these slots, so each one stays null until it is set in the inspector.
/// </summary>
[System.Serializable]
public class PlayerNodes
{
	public Transform m_ShurikenLaunchNode;
	public Transform m_ShurikenLaunchPartialAnimationNode;
	public Transform m_ShurikenLaunchIdlePartialAnimationNode;
	public Transform m_MultipleShurikenLaunchPartialAnimationNode;
	public Transform m_MultipleShurikenLaunchIdlePartialAnimationNode;
	
	public Transform m_ForcePunchCarryPartialAnimationNode;
	public Transform m_ForcePunchGetHitAnimationSnapNode;
	public Transform m_FreezeMineThrowPartialAnimNode;
	
	public Transform m_BlackHoleLaunchNode;
	public Transform m_ForcepunchparticleNode;
	public Transform m_ForcepunchExplosionparticleNode;
	
	public Transform m_KaalAssSpark;
}
