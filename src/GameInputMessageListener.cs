/*
 * Each private handler replaces everything queued in m_TargetBufferedInput with one input named
 * like the handler. If no buffer is set, the handler does nothing. The second AddInput argument
 * differs by group: 0.05 for movement and hit reactions, 0.010 for gadgets, 0.001 for Forcepunch
 * and 0.5 for the two force punch hits. The third argument is always 0.
 */
using UnityEngine;

public class GameInputMessageListener : MessageListener
{
	
	public GameInputMessageListener() 
    {
    }
	

	protected override void	Awake()
	{
		// Runs the base setup first, and any added setup goes after it.
		base.Awake();
	}
	
	
	private void	Forward()
	{
		// With no target buffer the message is silently dropped.
		if( m_TargetBufferedInput != null )
		{
			// Clearing first means the latest message wins and an earlier queued input is
			// discarded, not combined.
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "Forward", 0.05f, 0.0f );
		}
	}
	
	private void	Jump()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "Jump", 0.05f, 0.0f );
		}
	}
	
	private void	Down()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "Down", 0.05f, 0.0f );
		}
	}
	
	private void	Backward()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "Backward", 0.05f, 0.0f );
		}
	}
		
	private void	UseShurikenGadget()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			// Gadget inputs use 0.010 rather than the 0.05 used by movement.
			m_TargetBufferedInput.AddInput( "UseShurikenGadget", 0.010f, 0.0f );
		}
	}
	
	private void	UseShurikenGadgetLevel2()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "UseShurikenGadgetLevel2", 0.010f, 0.0f );
		}
	}
	
	private void	UseShurikenGadgetLevel3()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "UseShurikenGadgetLevel3", 0.010f, 0.0f );
		}
	}
	
	private void	UseFreezeMineGadget()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "UseFreezeMineGadget", 0.010f, 0.0f );
		}
	}
	
	private void	UseBlackHoleGadget()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "UseBlackHoleGadget", 0.010f, 0.0f );
		}
	}
	
	private void	Forcepunch()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			// 0.001 is the smallest value used by any handler.
			m_TargetBufferedInput.AddInput( "Forcepunch", 0.001f, 0.0f );
		}
	}
	
	private void	ForcePunchHit()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			// 0.5 is ten times the movement value, and ForcePunchGetHit uses the same value.
			m_TargetBufferedInput.AddInput( "ForcePunchHit", 0.5f, 0.0f );
		}
	}
	
	private void	GetHitShurikenGadget()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			// Hit reactions use the same 0.05 as movement.
			m_TargetBufferedInput.AddInput( "GetHitShurikenGadget", 0.05f, 0.0f );
		}
	}
	
	private void	GetHitBullet()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "GetHitBullet", 0.05f, 0.0f );
		}
	}
	
	private void	GetHitMelee()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "GetHitMelee", 0.05f, 0.0f );
		}
	}
	
	private void	Stumble()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "Stumble", 0.05f, 0.0f );
		}
	}
	
	private void	ForcePunchGetHit()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			m_TargetBufferedInput.AddInput( "ForcePunchGetHit", 0.5f, 0.0f );
		}
	}
	
	private void	Freeze()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			// Freeze follows the hit-reaction pattern and its 0.05 value.
			m_TargetBufferedInput.AddInput( "Freeze", 0.05f, 0.0f );
		}
	}
	
	private void	BlackHoleSuckIn()
	{
		if( m_TargetBufferedInput != null )
		{
			m_TargetBufferedInput.ClearAllInputs();
			// Same pattern as every other handler: clear, then queue one input.
			m_TargetBufferedInput.AddInput( "BlackHoleSuckIn", 0.05f, 0.0f );
		}
	}
}
