/// <summary>
/// The hero's states as the camera names them; each is the PlayerSP state it means. CE_SideMove and
/// CE_DeathState have no PlayerSP state, so the hero is never in them.
/// </summary>
public enum CharacterState
{
	CE_Idle = (int)PlayerSP.PlayerStates.ePS_Idle,
	CE_Running = (int)PlayerSP.PlayerStates.ePS_Run,
	CE_Sliding = (int)PlayerSP.PlayerStates.ePS_Slide,
	CE_Jumping = (int)PlayerSP.PlayerStates.ePS_Jump,
	CE_DoubleJumping = (int)PlayerSP.PlayerStates.ePS_DoubleJump,
	CE_Falling = (int)PlayerSP.PlayerStates.ePS_Fall,
	CE_Landing = (int)PlayerSP.PlayerStates.ePS_Land,
	CE_SideWallRunning = (int)PlayerSP.PlayerStates.ePS_SideWallRun,
	CE_VerticalWallRunState = (int)PlayerSP.PlayerStates.ePS_VerticalWallRun,
	CE_Gliding = (int)PlayerSP.PlayerStates.ePS_Glide,
	CE_Shooting = (int)PlayerSP.PlayerStates.ePS_ShurikenThrow,
	CE_ShootingStaticState = (int)PlayerSP.PlayerStates.ePS_ShurikenThrow,
	CE_ComboState = (int)PlayerSP.PlayerStates.ePS_AttackCombo,
	CE_BlockingState = (int)PlayerSP.PlayerStates.ePS_Block,
	CE_Walking = (int)PlayerSP.PlayerStates.ePS_CombatWalk,
	CE_SideMove = (int)PlayerSP.PlayerStates.ePS_Count + 1,
	CE_DeathState,
}
