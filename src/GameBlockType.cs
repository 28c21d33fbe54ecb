/// <summary>
/// Nests enums naming player and enemy block kinds.
/// </summary>
public class GameBlockType
{
	public enum BlockType
	{
		eBT_Default,
		eBT_PipeBlock0,
		eBT_LegGrab0,
		eBT_Count,
		/// <summary>
		/// Aliases reuse values 0 to 2 without raising Count.
		/// </summary>
		eBT_MedKick = eBT_Default,
		eBT_HighPunch = eBT_PipeBlock0,
		eBT_HighKick = eBT_LegGrab0
	}

	public enum EnemyBlockType
	{
		eEBT_Default,
		eEBT_Count
	}
}
