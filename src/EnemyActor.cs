using UnityEngine;

/// <summary>
/// A thug of the race levels, on the objects tagged Tag_ThugTrigger. Its targets are the two
/// runners, which exist only once GameGlobals has spawned them and calls InitialiseTargets.
/// </summary>
public class EnemyActor : MonoBehaviour
{
	public Transform[] m_Targets;

	public void InitialiseTargets()
	{
		m_Targets = new Transform[] { GameGlobals.Get().player1Script.transform, GameGlobals.Get().player2Script.transform };
	}
}
