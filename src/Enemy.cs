/*
 * A thug's behaviour runs after Character's movement each frame and counts one timer down. That
 * timer is the attack's remaining length while attacking, and the pause before the next attack or
 * shot otherwise. Out of sight or still turning, the thug idles. With a gun it shoots whenever the
 * pause runs out. Without one it walks until within attack distance, then attacks with its
 * hitboxes on. Any hit cancels the attack; at zero health it stops updating and falls as a ragdoll
 * or is removed.
 */
using UnityEngine;

/// <summary>
/// A thug: it walks up to the hero (the object tagged "Player") once he is in sight, attacks him
/// with its Attacker hitboxes, or shoots Projectiles when it has a gun, and dies when its health
/// runs out, as a ragdoll when it has an EnemyScript.
/// </summary>
public class Enemy : Character
{
	public float m_Health = 100.0f;
	public bool m_HasShootAnimation = false;
	public Projectile m_Projectile;
	public float m_SightDistance = 10.0f;
	public float m_AttackDistance = 1.5f;
	public float m_WalkSpeed = 2.0f;
	public float m_TurnAngle = 720.0f;
	public float m_AttackDuration = 1.0f;
	public float m_TimeBetweenAttacks = 2.0f;
	public GameAttackType.AttackType m_AttackType = GameAttackType.AttackType.eAT_High_Punch;
	public float m_KilledForce = 5000.0f;

	private Animation m_Animation;
	private Transform m_Target;
	private float m_AttackTimer;
	private bool m_Attacking;

	protected override void Start()
	{
		base.Start();
		m_Animation = GetComponent<Animation>();
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		m_Target = player != null ? player.transform : null;
		// The move speed is set here and zeroed after one move, so walking needs CurrentMoveSpeed
		// set again every frame.
		SetCharacterFlag(CharacterFlag.eCF_CurrentMoveSpeedFromCode);
		SetCharacterFlag(CharacterFlag.eCF_ResetMoveSpeedAfterUse);
		// The first attack or shot waits a full pause after spawning.
		m_AttackTimer = m_TimeBetweenAttacks;
	}

	protected override void Update()
	{
		base.Update();
		m_AttackTimer -= Time.deltaTime;
		// While attacking, nothing else runs until the attack's duration has passed.
		if (m_Attacking)
		{
			if (m_AttackTimer <= 0.0f)
			{
				StopAttack();
			}
			return;
		}
		if (m_Target == null)
		{
			return;
		}

		float deltaZ = m_Target.position.z - transform.position.z;
		// TurnLeftRight is false until the thug faces the target, so it idles while turning: at
		// 720 degrees a second and 60 frames a second, a 180-degree turn takes 15 frames.
		if (Mathf.Abs(deltaZ) > m_SightDistance || !TurnLeftRight(deltaZ > 0.0f, m_TurnAngle, Time.deltaTime))
		{
			PlayAnimation("Idle");
		}
		else if (m_HasShootAnimation && m_Projectile != null)
		{
			if (m_AttackTimer <= 0.0f)
			{
				PlayAnimation("Shoot");
				Instantiate(m_Projectile, transform.position + Vector3.up * Height * 0.75f, transform.rotation);
				m_AttackTimer = m_TimeBetweenAttacks;
			}
		}
		else if (Mathf.Abs(deltaZ) > m_AttackDistance)
		{
			// base.Update already ran this frame, so this speed moves the thug in the next frame's
			// base.Update.
			CurrentMoveSpeed = m_WalkSpeed;
			PlayAnimation("Walk");
		}
		else if (m_AttackTimer <= 0.0f)
		{
			m_Attacking = true;
			m_AttackTimer = m_AttackDuration;
			PlayAnimation("Attack");
			SetEnableActorTriggerBase(typeof(Attacker), true);
		}
		else
		{
			PlayAnimation("CombatIdle");
		}
	}

	private void StopAttack()
	{
		m_Attacking = false;
		m_AttackTimer = m_TimeBetweenAttacks;
		SetToDefaultEnabledAllActorTriggerBase();
	}

	private void PlayAnimation(string animation)
	{
		if (m_Animation != null && !m_Animation.IsPlaying(animation))
		{
			m_Animation.CrossFade(animation, 0.2f);
		}
	}

	public override bool CanAttack(Actor attacker)
	{
		// Attackers with the same tag, such as other thugs, cannot hurt it.
		return m_Health > 0.0f && attacker.tag != tag;
	}

	public override bool Attacked(Actor attacker, Attacker attackerBody, Defender bodyPartGotHit, float damage)
	{
		m_Health -= damage;
		// A hit cancels any attack and restarts the full pause.
		StopAttack();
		if (m_Health > 0.0f)
		{
			PlayAnimation("AttackedReaction0");
			return true;
		}

		enabled = false;
		EnemyScript ragdoll = GetComponent<EnemyScript>();
		if (ragdoll != null && ragdoll.ragdollsToCreate != null)
		{
			// side is +1 when the thug is ahead of the attacker along Z, so the push goes up and
			// away from the attacker.
			float side = Mathf.Sign(transform.position.z - attacker.transform.position.z);
			ragdoll.GetKilled(new Vector3(0.0f, 2.0f, side), m_KilledForce);
		}
		else
		{
			Destroy(gameObject);
		}
		return true;
	}

	public override void CurrentAttackBlocked(Actor defender, Defender bodyPartGotHit)
	{
	}

	public override void CurrentAttackConnected(Actor defender, Defender bodyPartGotHit)
	{
	}

	public override void OnInteractingObject(InteractiveObject intObject)
	{
	}

	public override uint GetCurrentAttackType()
	{
		// Outside an attack, only the default type is reported.
		return m_Attacking ? (uint)m_AttackType : (uint)GameAttackType.AttackType.eAT_Default;
	}

	public float Height
	{
		get { return GetComponent<CharacterController>().height; }
	}

	public bool HasShootAnimation
	{
		get { return m_HasShootAnimation; }
	}
}
