/*
 * Serializable counters for one player's match results and gadget use, such as wins, distance,
 * crystals, takedowns and each gadget's launches and hits. The only logic is a sum of gadget
 * launches.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ObjectiveStats
{
	
	//XP
	
	public int FinalXPBarValue;
	
	//Score screen Variables
	public int MatchesPlayed;
	
	public int MatchesWon;
	
	public int MatchesLost;
	
	public Clock TimeTakenTOFinishTrack;
	
	public int NumberOfOvertakes;
	
	public float DistanceRan;
	
	public int TalviliaCrystalCollected;
	public int IxvoriaCrystalCollected;
	
	//Play stats variable
	
	public int OpponentGadgetHit;
	
	//Battle Events
	
	public int TotalEnemyTakeDowns;
	
	//Gadgets
	public int TotalEnemyGadgetTakeDowns;
	
	public int TotalEnemyMeleeTakeDowns;
	
	public int ShurikenTotallaunches;
	public int ShurikenTotalHits;
	
	public int ForcePunchlaunches;
	public int ForcePunchTotalHits;
	
	public int FreezeMinelaunches;
	public int FreezeMineTotalHits;
	
	public int BlackHolelaunches;
	public int BlackHoleTotalHits;
	
	/// <summary>
	/// Counts launches only, not hits. For example, 3 shuriken, 1 force punch, 0 freeze mines and 2
	/// black holes give 6.
	/// </summary>
	public int TotalGadgetUsed()
	{
		return ShurikenTotallaunches +  ForcePunchlaunches + FreezeMinelaunches + BlackHolelaunches;
	}
}
