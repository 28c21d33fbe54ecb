using UnityEngine;

/// This demonstrates the CrossFade function.
/// It will switch between 2 animations from time to time.
public class CrossFadeTest : MonoBehaviour
{
	// Animation names
	public string m_Animation1;
	public string m_Animation2;
	
	// CrossFade time for first and second animation
	public float m_CrossFadeTime1 = 0.5f;
	public float m_CrossFadeTime2 = 0.5f;
	
	// Time to wait before changing to a new animation
	public float m_WaitTime = 3.0f;
	
	// Animation component
	private Animation m_Animation = null;
	  
	// Time to compute when to switch the animation
	private float m_CurrTime = 0.0f;
	
	// The current animation id
	private int m_CurrAnimIndex = 0;
	
	void Start()
	{
		m_Animation = GetComponent<Animation>();
		// The first cross-fade happens only after a full wait time.
		m_CurrTime = m_WaitTime;
		m_CurrAnimIndex = 0;
		m_Animation.Play( m_Animation1, AnimationPlayMode.Stop );
	}
	
	void Update()
	{
		// Switch before decrementing, so the timer can dip just below zero for one frame.
		if ( m_CurrTime <= 0 )
			ChangeAnimation();
		m_CurrTime -= Time.deltaTime;
	}
	
	void ChangeAnimation()
	{
		// Select a new target (rotate id in array)
		m_CurrAnimIndex++;
		// The index only ever alternates between 0 and 1.
		if ( m_CurrAnimIndex > 1 )
			m_CurrAnimIndex = 0;
			
		if ( m_CurrAnimIndex == 0 )
		{
			Debug.Log( "Animation played : " + m_Animation1 );
			m_Animation.CrossFade( m_Animation1, m_CrossFadeTime1, PlayMode.StopSameLayer );
		}
		else
		{
			Debug.Log( "Animation played : " + m_Animation2 );
			m_Animation.CrossFade( m_Animation2, m_CrossFadeTime2, PlayMode.StopSameLayer );
		}

		// Restart the wait; a wait of zero or less switches every frame.
		m_CurrTime = m_WaitTime;
	}
	
}
