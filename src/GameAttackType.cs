/// <summary>
/// Nests two enums that name the player's attack moves and the enemy's attack moves.
/// </summary>
public class GameAttackType
{
	public enum AttackType
	{
		eAT_Default,
		eAT_GlideKick,
		eAT_FaceAttack,
		eAT_TorsoAttack,
		eAT_RightPunch,
		eAT_KneeKick,
		eAT_TornadoKick,
		eAT_ElbowUp,
		eAT_ElbowDown,
		eAT_ThrustAttack,
		eAT_ForwardKick,
		eAT_RightPunchLow,
		eAT_LeftPunch,
		eAT_UpperCut,
		eAT_CounterAttackLegGrab,
		eAT_High_Punch,
		eAT_High_Kick,
		/// <summary>
		/// Holds 17, the count of the attack members above it.
		/// </summary>
		eAT_Count
	}

	public enum EnemyAttackType
	{
		eEAT_Default,
		eEAT_PipeAttack,
		eEAT_KickAttack,
		eEAT_Count
	}
}
