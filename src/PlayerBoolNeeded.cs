/*
 * Holds only public flags, all false until set; the code that uses each flag sets and clears it
 * directly.
 */
using UnityEngine;

/// <summary>
/// The runner's switches shared between its states, its gadgets and the race camera.
/// </summary>
[System.Serializable]
public class PlayerBoolNeeded
{
	public bool m_StopFollowingPlayer;
	public bool m_canHopRight;
	public bool m_canHopLeft;
	public bool m_canFallDown;
	public bool m_CalculatedXp;
	/// <summary>
	/// Gadgets sets this on a force punch's owner just before sending it ForcePunchHit.
	/// </summary>
	public bool m_CanHitOpponent;
	public bool m_FinishedGethit;
	public bool m_StartRoll;
	public bool m_isRecoveryOver;
	public bool m_pauseForcePunch;
	public bool m_ForceWinLose;
	public bool m_RunOutOfTime;
	public bool m_HasJustTakenDownAThug;
	public bool m_HasPlayerLanded;
	public bool m_hasOtherPlayerDisconnected;
	public bool m_sendTooutroState;
	/// <summary>
	/// Set on a black hole's target when the opened hole ends after that target entered its suck-in
	/// state.
	/// </summary>
	public bool m_hasVoidDestroyed;
	public bool m_IsMyGadget;
	public bool m_IsWithinGadget;
	/// <summary>
	/// Gadgets.End clears this and the freeze mine flag below when that gadget ends.
	/// </summary>
	public bool m_IsBlackHoleGadgetDeployed;
	public bool m_IsFreezeMineGadgetDeployed;
	public bool m_IsForcePunchGadgetDeployed;
	public bool m_ShurikenHitSlideToStumble;
	public bool m_ShurikenHitVaultToStumble;
	public bool m_didGetHitByShurikenWhileInclinedSlide;
	public bool m_didGetHitByShurikenWhileSlide;
	public bool m_didGetHitByShurikenWhileVault;
}
