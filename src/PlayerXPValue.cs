/*
 * Serializable table of experience points for each event; Unity's serialized inspector values
 * override these initializers.
 */
using UnityEngine;

[System.Serializable]
public class PlayerXPValue
{
	public int OvertakingOpponenetXP = 30;
	public int ShurikenHitXP	= 20;
	public int BlackHoleXP		= 20;
	public int FreezeMineXP		= 30;
	public int ForcePunchXP		= 30;
	public int GadgetHitThugXP	= 30;
	public int ThugMeleeTakeDownXP = 40;
	public int WinRace			= 200;
	public int LoseRace		= 100;
	
}
