using UnityEngine;

// This abstract calls defines what other classes needs to know about getting messages.
public abstract class MessageListener : MonoBehaviour
{
	/// <summary>
	/// Set in the inspector; Awake does nothing when it is left empty.
	/// </summary>
	public BufferedInput 	m_TargetBufferedInput;
	
	protected virtual void Awake()
	{
		if (m_TargetBufferedInput == null)
		{
		}
	}
}
