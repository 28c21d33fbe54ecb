using UnityEngine;

/// <summary>
/// A thug of the race levels, on the objects tagged Tag_ThugTrigger. Its targets are the two
/// runners, which exist only once GameGlobals has spawned them and calls InitialiseTargets.
/// A target that reaches it sliding takes it down; one that reaches it otherwise is hit. A
/// runner's gadget that reaches it takes it down too.
/// </summary>
public class EnemyActor : MonoBehaviour
{
	public Transform[] m_Targets;

	public void InitialiseTargets()
	{
		m_Targets = new Transform[] { GameGlobals.Get().player1Script.transform, GameGlobals.Get().player2Script.transform };
	}

	private void OnTriggerEnter(Collider other)
	{
		if (System.Array.IndexOf(m_Targets, other.transform) < 0)
		{
			return;
		}
		Player runner = other.GetComponent<Player>();
		if (runner.PlayerCurrentState == (uint)Player.PlayerStates.ePS_GroundSlide)
		{
			runner.m_objectiveStats.TotalEnemyMeleeTakeDowns++;
			runner.SetGratificationAIMeleeTakeDown();
			Destroy(gameObject);
			return;
		}
		Gadgets.SendCommand(runner, "GetHitMelee");
		if (runner.tag.Contains("Player_1"))
		{
			PlayerMainCamera.Instance.PlayerGetHitMelee = true;
		}
	}

	public void GadgetHit(Player owner)
	{
		owner.m_objectiveStats.TotalEnemyGadgetTakeDowns++;
		owner.SetGratificationAIGadgetTakeDown();
		Destroy(gameObject);
	}
}
