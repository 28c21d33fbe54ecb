using UnityEngine;

/// <summary>
/// An Actor that moves with a CharacterController. Gravity and jumps go into CurrentVelocity; the
/// speed the animation events give (CurrentMoveSpeed) moves it along its facing, on the ground or,
/// when asked, in the air; the X axis stays on its lane. The character faces +Z or -Z.
/// </summary>
public abstract class Character : Actor
{
	public enum CharacterFlag
	{
		eCF_ClampXAxis = 1 << 0,					// X stays at ClampSpecificXAxisXValue.
		eCF_TranslateInAir = 1 << 1,				// The move speed applies in the air too.
		eCF_ResetMoveSpeedAfterUse = 1 << 2,		// The move speed is used for one frame.
		eCF_TranslateTowardsDirection = 1 << 3,		// Move along TranslateDirection, not the facing.
		eCF_DisableGravity = 1 << 4,
		eCF_TranslateVertical = 1 << 5,				// The vertical speed is FixedYVelocity.
		eCF_CurrentMoveSpeedFromCode = 1 << 6,		// The move speed is set by code, not by animation events.
	}

	protected CharacterController m_CharacterController;
	protected AnimEventData m_AnimEventData;
	protected float m_UpSpeedOnGrouond = -1.0f;

	private uint m_CharacterFlags;
	private bool m_IsGrounded;
	private Vector3 m_CurrentVelocity;
	private Vector3 m_CurrentTotalVelocity;
	private Vector3 m_TranslateDirection = Vector3.forward;
	private float m_CurrentMoveSpeed;
	private float m_ForwardSpeedDamping = 1.0f;
	private float m_CurrentGravityScale = 1.0f;
	private float m_FixedYVelocity;
	private float m_MaxHorizontalSpeed = 20.0f;
	private float m_MaxVerticalSpeed = 70.0f;
	private float m_StartXAxisValue;
	private float m_ClampSpecificXAxisXValue;
	private float m_Roll;
	private float m_Pitch;

	protected override void Start()
	{
		m_CharacterController = GetComponent<CharacterController>();
		m_StartXAxisValue = transform.position.x;
		m_ClampSpecificXAxisXValue = m_StartXAxisValue;
	}

	protected override void Update()
	{
		float deltaTime = Time.deltaTime;
		// Nothing moves while the game's time stands still.
		if (deltaTime <= 0.0f)
		{
			return;
		}
		bool wasGrounded = m_CharacterController.isGrounded;
		if (m_AnimEventData != null && !CheckCharacterFlag(CharacterFlag.eCF_CurrentMoveSpeedFromCode))
		{
			m_CurrentMoveSpeed = m_AnimEventData.m_TranslationSpeed;
		}

		if (CheckCharacterFlag(CharacterFlag.eCF_TranslateVertical))
		{
			m_CurrentVelocity.y = m_FixedYVelocity;
		}
		else if (!CheckCharacterFlag(CharacterFlag.eCF_DisableGravity))
		{
			m_CurrentVelocity.y += Physics.gravity.y * m_CurrentGravityScale * deltaTime;
		}
		m_CurrentVelocity.y = Mathf.Clamp(m_CurrentVelocity.y, -m_MaxVerticalSpeed, m_MaxVerticalSpeed);
		m_CurrentVelocity.z = Mathf.Clamp(m_CurrentVelocity.z, -m_MaxHorizontalSpeed, m_MaxHorizontalSpeed);

		Vector3 moveVelocity = Vector3.zero;
		if (wasGrounded || CheckCharacterFlag(CharacterFlag.eCF_TranslateInAir))
		{
			Vector3 direction = m_TranslateDirection;
			if (!CheckCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection))
			{
				direction = transform.forward;
				direction.y = 0.0f;
				direction.Normalize();
			}
			moveVelocity = direction * m_CurrentMoveSpeed * m_ForwardSpeedDamping;
		}
		m_CurrentTotalVelocity = m_CurrentVelocity + moveVelocity;

		Vector3 delta = m_CurrentTotalVelocity * deltaTime;
		if (CheckCharacterFlag(CharacterFlag.eCF_ClampXAxis))
		{
			delta.x = m_ClampSpecificXAxisXValue - transform.position.x;
		}
		m_CharacterController.Move(delta);
		// Grounded before or after this move: a jump started last frame still sees the ground this frame.
		m_IsGrounded = wasGrounded || m_CharacterController.isGrounded;

		if (CheckCharacterFlag(CharacterFlag.eCF_ResetMoveSpeedAfterUse))
		{
			m_CurrentMoveSpeed = 0.0f;
		}
		// On the ground only a small downward speed is kept, which holds the character on it.
		if (m_CharacterController.isGrounded && m_CurrentVelocity.y < m_UpSpeedOnGrouond)
		{
			m_CurrentVelocity.y = m_UpSpeedOnGrouond;
		}
	}

	// Keeps the data of the last animation event; its attack state switches the Attacker hitboxes.
	public override void OnAnimEvent(AnimEventData data)
	{
		m_AnimEventData = data;
		if (data.m_CurrentState == AnimEventData.AttackState.eAS_AttackStart)
		{
			SetEnableActorTriggerBase(typeof(Attacker), true);
		}
		else if (data.m_CurrentState == AnimEventData.AttackState.eAS_AttackEnd)
		{
			SetEnableActorTriggerBase(typeof(Attacker), false);
		}
	}

	public void SetCharacterFlag(CharacterFlag flag)
	{
		m_CharacterFlags |= (uint)flag;
	}

	public void ClearCharacterFlag(CharacterFlag flag)
	{
		m_CharacterFlags &= ~(uint)flag;
	}

	private bool CheckCharacterFlag(CharacterFlag flag)
	{
		return (m_CharacterFlags & (uint)flag) != 0;
	}

	public bool IsGrounded()
	{
		return m_IsGrounded;
	}

	// True when the last move went nowhere along Z, as when running into a wall.
	public bool IsForwardSpeedZero()
	{
		return Mathf.Abs(m_CharacterController.velocity.z) < 0.01f;
	}

	// Adds the push to the velocity.
	public void StartJump(Vector3 pushVelocity)
	{
		m_CurrentVelocity += pushVelocity;
	}

	// Ends any upward or downward speed of a jump or a fall.
	public void StopJump()
	{
		m_CurrentVelocity.y = 0.0f;
	}

	// Turns toward +Z (right) or -Z at turnAngle degrees a second; false while still turning.
	public bool TurnLeftRight(bool right, float turnAngle, float deltaTime)
	{
		float targetYaw = right ? 0.0f : 180.0f;
		float yaw = CurrentYaw;
		float delta = targetYaw - yaw;
		if (delta > 180.0f)
		{
			delta -= 360.0f;
		}
		else if (delta < -180.0f)
		{
			delta += 360.0f;
		}
		float step = turnAngle * deltaTime;
		bool turned = Mathf.Abs(delta) <= step + 0.01f;
		SetRotation(turned ? targetYaw : yaw + Mathf.Sign(delta) * step);
		return turned;
	}

	public void StartRoll(float angle)
	{
		m_Roll = angle;
		SetRotation(CurrentYaw);
	}

	public void StopRoll()
	{
		StartRoll(0.0f);
	}

	public void StartPitch(float angle)
	{
		m_Pitch = angle;
		SetRotation(CurrentYaw);
	}

	public void StopPitch()
	{
		StartPitch(0.0f);
	}

	private float CurrentYaw
	{
		get { return transform.eulerAngles.y; }
	}

	private void SetRotation(float yaw)
	{
		transform.rotation = Quaternion.Euler(m_Pitch, yaw, m_Roll);
	}

	public bool CurrentFacingRight
	{
		get { return transform.forward.z > 0.0f; }
	}

	public Vector3 CurrentVelocity
	{
		get { return m_CurrentVelocity; }
		set { m_CurrentVelocity = value; }
	}

	// The velocity of the last move: CurrentVelocity and the move speed along its direction.
	public Vector3 CurrentTotalVelocity
	{
		get { return m_CurrentTotalVelocity; }
	}

	public Vector3 TranslateDirection
	{
		get { return m_TranslateDirection; }
		set { m_TranslateDirection = value; }
	}

	public float CurrentMoveSpeed
	{
		get { return m_CurrentMoveSpeed; }
		set { m_CurrentMoveSpeed = value; }
	}

	public float ForwardSpeedDamping
	{
		get { return m_ForwardSpeedDamping; }
		set { m_ForwardSpeedDamping = value; }
	}

	public float CurrentGravityScale
	{
		get { return m_CurrentGravityScale; }
		set { m_CurrentGravityScale = value; }
	}

	public float FixedYVelocity
	{
		get { return m_FixedYVelocity; }
		set { m_FixedYVelocity = value; }
	}

	public float MaxHorizontalSpeed
	{
		get { return m_MaxHorizontalSpeed; }
		set { m_MaxHorizontalSpeed = value; }
	}

	public float MaxVerticalSpeed
	{
		get { return m_MaxVerticalSpeed; }
		set { m_MaxVerticalSpeed = value; }
	}

	public float StartXAxisValue
	{
		get { return m_StartXAxisValue; }
	}

	public float ClampSpecificXAxisXValue
	{
		get { return m_ClampSpecificXAxisXValue; }
		set { m_ClampSpecificXAxisXValue = value; }
	}
}
