using UnityEngine;

/// <summary>
/// A gadget in the race. On reaching the owner's opponent it sends the opponent's listener the hit
/// command GameInputMessageListener handles, and sets what the opponent's Player reads:
/// the shuriken flies and sends GetHitShurikenGadget; the freeze mine waits on the ground, sets
/// FreezeTime and sends Freeze; the black hole flies, opens on the opponent, sets its position,
/// sends BlackHoleSuckIn and later its end; the force punch rides on the owner and sends
/// ForcePunchHit to the owner and ForcePunchGetHit to the opponent. A flying gadget that meets a
/// thug takes it down instead.
/// </summary>
public class Gadgets : MonoBehaviour
{
	public enum EvolutionStage
	{
		Stage1
	}

	private float m_ShurikenSpeed = 25.0f;
	private float m_ShurikenLifeTime = 1.5f;
	private float m_FreezeMineLifeTime = 15.0f;
	private float m_FreezeTime = 2.0f;
	private float m_BlackHoleSpeed = 12.0f;
	private float m_BlackHoleLifeTime = 3.0f;
	private float m_BlackHoleOpenTime = 2.0f;
	// How long an opened black hole waits for the opponent to enter its suck-in state.
	private float m_BlackHoleCatchTime = 0.5f;
	private float m_ForcePunchReach = 2.0f;

	private GameGlobals.GadgetType m_Type;
	private Player m_Owner;
	private Vector3 m_Velocity;
	private float m_TimeLeft;
	private bool m_IsOpen;
	private bool m_HasCaught;

	public void Launch(GameGlobals.GadgetType type, Player owner, Vector3 direction)
	{
		m_Type = type;
		m_Owner = owner;
		if (type == GameGlobals.GadgetType.eGT_Shuriken)
		{
			m_Velocity = direction.normalized * m_ShurikenSpeed;
			m_TimeLeft = m_ShurikenLifeTime;
		}
		else if (type == GameGlobals.GadgetType.eGT_Vortex)
		{
			m_Velocity = direction.normalized * m_BlackHoleSpeed;
			m_TimeLeft = m_BlackHoleLifeTime;
		}
		else if (type == GameGlobals.GadgetType.eGT_FreezeMine)
		{
			// The mine drops onto the level below the node.
			RaycastHit groundHit;
			if (Physics.Raycast(transform.position, -Vector3.up, out groundHit, 5.0f, Player.GetLevelObjectsLayerFlag()))
			{
				transform.position = groundHit.point;
			}
			m_TimeLeft = m_FreezeMineLifeTime;
		}
	}

	private void Update()
	{
		Player target = (m_Owner != null && m_Owner.m_otherPlayer != null) ? m_Owner.m_otherPlayer.GetComponent<Player>() : null;
		switch (m_Type)
		{
		case GameGlobals.GadgetType.eGT_Shuriken:
			if (Fly(target))
			{
				SendCommand(target, "GetHitShurikenGadget");
				End();
			}
			break;
		case GameGlobals.GadgetType.eGT_FreezeMine:
			m_TimeLeft -= Time.deltaTime;
			if (target != null && Reaches(target, transform.position, transform.position, 0.5f))
			{
				target.FreezeTime = m_FreezeTime;
				SendCommand(target, "Freeze");
				End();
			}
			else if (m_TimeLeft <= 0.0f)
			{
				End();
			}
			break;
		case GameGlobals.GadgetType.eGT_Vortex:
			UpdateBlackHole(target);
			break;
		case GameGlobals.GadgetType.eGT_ForcePunch:
			Vector3 ownerPosition = m_Owner.transform.position;
			if (target != null && m_Owner.PlayerCurrentState == (uint)Player.PlayerStates.ePS_Run &&
				target.transform.position.z >= ownerPosition.z && Reaches(target, ownerPosition, ownerPosition + Vector3.forward * m_ForcePunchReach, 0.25f))
			{
				m_Owner.m_booleansNeeded.m_CanHitOpponent = true;
				SendCommand(m_Owner, "ForcePunchHit");
				SendCommand(target, "ForcePunchGetHit");
				m_Owner.DisableForcePunch();
				End();
			}
			break;
		}
	}

	private void UpdateBlackHole(Player target)
	{
		if (!m_IsOpen)
		{
			if (Fly(target))
			{
				// Opens where it meets the opponent, which is pulled towards it until its end.
				m_IsOpen = true;
				m_TimeLeft = m_BlackHoleCatchTime;
				target.m_blackHolePosition = transform.position;
				SendCommand(target, "BlackHoleSuckIn");
			}
			return;
		}
		if (!m_HasCaught && target.PlayerCurrentState == (uint)Player.PlayerStates.ePS_BlackHoleSuckIn)
		{
			m_HasCaught = true;
			m_TimeLeft = m_BlackHoleOpenTime;
		}
		m_TimeLeft -= Time.deltaTime;
		if (m_TimeLeft <= 0.0f)
		{
			if (m_HasCaught)
			{
				target.m_booleansNeeded.m_hasVoidDestroyed = true;
			}
			End();
		}
	}

	// Moves a flying gadget one frame; true when it reaches the target. It ends on hitting the level
	// or at the end of its life.
	private bool Fly(Player target)
	{
		m_TimeLeft -= Time.deltaTime;
		Vector3 from = transform.position;
		Vector3 step = m_Velocity * Time.deltaTime;
		RaycastHit levelHit;
		if (m_TimeLeft <= 0.0f || Physics.Raycast(from, m_Velocity, out levelHit, step.magnitude, Player.GetLevelObjectsLayerFlag()))
		{
			End();
			return false;
		}
		// A thug in the way takes the gadget and is taken down by it.
		if (Physics.Raycast(from, m_Velocity, out levelHit, step.magnitude, 1 << LayerMask.NameToLayer("Enemy")))
		{
			levelHit.collider.GetComponent<EnemyActor>().GadgetHit(m_Owner);
			End();
			return false;
		}
		transform.position = from + step;
		return target != null && Reaches(target, from, transform.position, 0.25f);
	}

	// Whether the runner's body is crossed by the path from - to along the lane, with some slack.
	private bool Reaches(Player runner, Vector3 from, Vector3 to, float slack)
	{
		CharacterController controller = runner.GetComponent<CharacterController>();
		float radius = (controller != null ? controller.radius : 0.5f) + slack;
		float height = (controller != null ? controller.height : 2.0f);
		Vector3 runnerPosition = runner.transform.position;
		float bottom = runnerPosition.y + (controller != null ? controller.center.y : 1.0f) - height * 0.5f;
		float nearZ = Mathf.Min(from.z, to.z);
		float farZ = from.z + to.z - nearZ;
		return runnerPosition.z >= nearZ - radius && runnerPosition.z <= farZ + radius &&
			to.y >= bottom - slack && to.y <= bottom + height + slack;
	}

	// The runner's commands arrive through the listener that fills its BufferedInput.
	public static void SendCommand(Player runner, string command)
	{
		if (runner.BufferedInput == null)
		{
			return;
		}
		foreach (Object found in FindObjectsOfType(typeof(MessageListener)))
		{
			MessageListener listener = (MessageListener)found;
			if (listener.m_TargetBufferedInput == runner.BufferedInput)
			{
				listener.SendMessage(command);
			}
		}
	}

	private void End()
	{
		if (m_Owner != null && m_Type == GameGlobals.GadgetType.eGT_FreezeMine)
		{
			m_Owner.m_booleansNeeded.m_IsFreezeMineGadgetDeployed = false;
		}
		if (m_Owner != null && m_Type == GameGlobals.GadgetType.eGT_Vortex)
		{
			m_Owner.m_booleansNeeded.m_IsBlackHoleGadgetDeployed = false;
		}
		m_Type = GameGlobals.GadgetType.eGT_MAX;
		Destroy(gameObject);
	}
}
