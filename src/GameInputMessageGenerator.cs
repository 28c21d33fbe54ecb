using UnityEngine;

/// <summary>
/// The human's race input, sent to the listeners: a swipe (touch or mouse drag) right, left, up or
/// down sends Forward, Backward, Jump or Down; on a keyboard the arrows do the same and Space jumps.
/// Taps belong to the HUD: its gadget buttons send the gadget commands through this generator
/// (HUD_Gadgets). Nothing is sent while the exit overlay holds the inputs. In an online race each
/// command also goes to the runner's NetworkPlayer, which sends it to the other side's ghost.
/// </summary>
public class GameInputMessageGenerator : MessageGenerator
{
	private static GameInputMessageGenerator m_MessageGenerator = null;

	// The listener message of each Player.PlayerCommands value, in the enum's order.
	private static readonly string[] m_CommandMessages = { "Forward", "Backward", "Jump", "Down", "UseShurikenGadget",
		"Forcepunch", "ForcePunchHit", "UseFreezeMineGadget", "UseBlackHoleGadget" };

	// Shorter drags, in pixels, are taps and send nothing.
	private float m_MinSwipeDistance = 20.0f;
	private bool m_IsSwiping = false;
	private Vector2 m_SwipeStartPosition;

	protected void Awake()
	{
		// A second instance logs an error, then replaces the stored one, as the other generators do.
		if (m_MessageGenerator != null)
		{
			Debug.LogError("Only one instance of 'GameInputMessageGenerator' can be created");
		}
		m_MessageGenerator = this;
	}

	public override MessageGenerator Get()
	{
		return m_MessageGenerator;
	}

	protected void Update()
	{
		if (!GameGlobals.Get().GameStarted || GameGlobals.Get().preventInputs)
		{
			m_IsSwiping = false;
			return;
		}

		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			SendCommand(Player.PlayerCommands.ePC_Forward);
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			SendCommand(Player.PlayerCommands.ePC_Backward);
		}
		else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Space))
		{
			SendCommand(Player.PlayerCommands.ePC_Up);
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			SendCommand(Player.PlayerCommands.ePC_Down);
		}

		// Touches first; the mouse only when no finger is down, so a touch is never read twice.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				m_SwipeStartPosition = touch.position;
				m_IsSwiping = true;
			}
			else if (touch.phase == TouchPhase.Ended && m_IsSwiping)
			{
				m_IsSwiping = false;
				Swipe(touch.position - m_SwipeStartPosition);
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			m_SwipeStartPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			m_IsSwiping = true;
		}
		else if (Input.GetMouseButtonUp(0) && m_IsSwiping)
		{
			m_IsSwiping = false;
			Swipe(new Vector2(Input.mousePosition.x, Input.mousePosition.y) - m_SwipeStartPosition);
		}
	}

	public void SendCommand(Player.PlayerCommands command)
	{
		SendMessageToListeners(m_CommandMessages[(int)command]);
		foreach (MessageListener listener in m_Listeners)
		{
			NetworkPlayer networkPlayer = (listener != null && listener.m_TargetBufferedInput != null) ? listener.m_TargetBufferedInput.GetComponent<NetworkPlayer>() : null;
			if (networkPlayer != null)
			{
				networkPlayer.SendNetworkCommand((int)command);
			}
		}
	}

	// The runner goes to the right of the screen, so right is forward.
	private void Swipe(Vector2 swipe)
	{
		if (swipe.magnitude < m_MinSwipeDistance)
		{
			return;
		}
		if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
		{
			SendCommand(swipe.x > 0.0f ? Player.PlayerCommands.ePC_Forward : Player.PlayerCommands.ePC_Backward);
		}
		else
		{
			SendCommand(swipe.y > 0.0f ? Player.PlayerCommands.ePC_Up : Player.PlayerCommands.ePC_Down);
		}
	}
}
