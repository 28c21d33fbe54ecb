/*
 * Shows the helicopter's remaining time as two digit images on child GUITextures, visible only
 * while the helicopter is away and the game isn't paused. SetTime picks each digit's texture by
 * its value, putting the tens into child 0 and the ones into child 1.
 */
using UnityEngine;

public class DisplayTimer : MonoBehaviour {
	
	public Texture2D[] m_TimerDigitTextures;
	private int textureCount;
	private GUITexture[] m_DisplayDigits;
	private int m_CurrentTexture;
	public Helicopter m_Helicopter;

	// Use this for initialization
	void Start () 
	{
		if (m_TimerDigitTextures.Length > 0)
		{
			textureCount = m_TimerDigitTextures.Length;
		}
		else
		{
			Debug.LogError("No texture assigned to the timer display digits");
		}
		
		// Update uses the first two children found, so at least two GUITextures are expected.
		m_DisplayDigits = GetComponentsInChildren<GUITexture>();
		
		if (m_DisplayDigits.Length <= 0)
		{
			Debug.LogError("No GUI texture present as children");
		}
		
		m_CurrentTexture = 0;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool isCopterAway = m_Helicopter.IsCopterAway();
		
		if (isCopterAway && !SlowMotionManager.Get().IsGamePaused())
		{
			m_DisplayDigits[0].enabled = true;
			m_DisplayDigits[1].enabled = true;
			
			SetTime(m_Helicopter.GetTimeRemaining());
		}
		else
		{
			m_DisplayDigits[0].enabled = false;
			m_DisplayDigits[1].enabled = false;
		}
	}
	
	public void SetTime(float time)
	{
		// The cast binds before %, so 37.4 gives ones digit 7, then 3.74 gives tens digit 3; only
		// two digits are kept, so 123 shows as 23.
		int firstDigit = (int)time % 10;
		time = time / 10.0f;
		int secondDigit = (int) time % 10;
		
		m_DisplayDigits[1].texture = m_TimerDigitTextures[firstDigit];
		m_DisplayDigits[0].texture = m_TimerDigitTextures[secondDigit];
		
	}
}
