/*
 * Inspector-editable settings for a player character: attack combo animation lists and the numeric
 * limits for jumping, sliding, wall running, gliding, kicks, health, speed and combat range.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity show and save these plain classes as nested fields of a component that
/// holds them.
/// </summary>
[System.Serializable]
public class AttackComboAnimationDetails
{
	/// <summary>
	/// Holds one animation name as text.
	/// </summary>
	public string m_AttackComboAnims;
}

[System.Serializable]
public class AttackComboAnimationSets 
{	
	public int[] indexArray;
}

[System.Serializable]
public class PlayerPropertiesSP
{	
	public AttackComboAnimationDetails[] m_AttackComboAnimationDetails = null;
	public AttackComboAnimationDetails[] m_HeavyAttackComboAnimationDetails = null;
	public AttackComboAnimationDetails[] m_BackAttackComboAnimationDetails = null;
	/// <summary>
	/// The array starts with four slots; in code each slot is null until assigned or filled by
	/// Unity serialization.
	/// </summary>
	public AttackComboAnimationSets[] m_AttackComboAnimationSets = new AttackComboAnimationSets[ 4 ];
	
	public float m_MaxComboAttackTimer = 0.5f;

	public float m_PlayerHeight = 2.0f;
	/// <summary>
	/// Evaluates to 1440.
	/// </summary>
	public float m_TurnAngle = 720.0f * 2;
	
	public float m_JumpUpSpeed = 7.0f;
	public float m_SpeedJumpOffVerticalWallRun = 7.0f;
	public float m_WallBlockJumpFrontSpeed = 1.0f;
	
	public float m_MinForwardSpeedToWallRunGlide = 5.0f;
	public float m_MinJumpFwdSpeedIncInIdleJump = 5.0f;
	public float m_MaxSpeedStartRoll = 5.0f;
	public float m_MaxHeightStartRoll = 1.0f;

	public float m_DoubleJumpUpSpeed = 7.0f;
	public float m_FrontWallRunJumpUpSpeed = 6.5f;
	public float m_MinDoubleJumpHeight = 0.5f;
	public float m_AdditionalJumpFwdSpeed = 1.0f;	

	public float m_MaxSlideTime = 1.0f;
	public float m_SlideStartTimeAfterRun = 0.25f;
	public float m_MaxTimeToSlideAgain = 1.0f;
	
	public float m_DistRayCastSideWallRun = 1.75f;
	public float m_DistFwdRayCastSideWallRun = 2.0f;
	public float m_SideWallRunRotationAngle = 45.0f;
	public float m_SideWallRunDistFromWallAdjust = 0.2f;
	public float m_SideWallRunHorizontalTimeToStay = 1.0f;
	public float m_SideWallRunBottomClearance = 0.5f;
	public float m_WallHeightForSideWallRun = 1.5f;	
	public float m_FrontWallTestDistSideWallRun = 5.0f;
	public float m_MinTimeForNextWallRun = 1.0f;
	
	public float m_MinHeightForWallRun = 1.75f;
	
	public float m_FwdDistCastFrontWallRun = 0.75f;
	
	public float m_MinWallHeightForFrontWallJump = 5.0f;
	
	public float m_MinHeightForGlide = 5.0f;
	public float m_MinFlyingKickHeight = 1.0f;
	public float m_StopFlyingKickHeight = 0.75f;
	public float m_FlyingKickDuration = 0.5f;
	public float m_TimeIntervalFlyingKick = 1.0f;
	
	public float m_ShockwaveLandUpEpsilon = 0.5f;
	public float m_MaxHeightforShockwave = 7.0f;
	
	public float m_ShurykenThrowMinHeight = 2.0f;
	
	public float m_Health = 100.0f;

	public float m_MaxPlayerHorizontalSpeed = 20.0f;
	public float m_MaxPlayerVerticalSpeed = 70.0f;
	
	/// <summary>
	/// The integer arguments convert to floats, giving (5.0, 5.0).
	/// </summary>
	public Vector2 m_CombatZoneArea = new Vector2 (5, 5);
	public float m_NearAttackRange = 2.0f;
	public float m_FarAttackrange = 3.5f;
	public float m_SnapVelocity = 25.0f;	
}
