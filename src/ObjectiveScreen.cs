/*
 * Shows the stage objective and then a start countdown before a race, and destroys itself
 * afterwards. Start holds the Timer object's raceStart and forceBeginTimer flags false, disables
 * the camera and picks the objective text from the current environment; environments not listed
 * keep the text set in the scene. Update counts showTime down, turns the camera on, forces the
 * Timer to begin and then mirrors the timer's seconds and alpha.
 */
using UnityEngine;

public class ObjectiveScreen : MonoBehaviour
{
	#region Attribs
	public TextMesh m_ObjectiveMessage;
	private bool isImageNeeded;

	public Camera m_Camera;
	private Timer startTimer;

	public float showTime = 3f;
	#endregion

	#region UNITY CALL BACKS

	// Use this for initialization
	void Start()
	{
		startTimer = GameObject.Find("Timer").GetComponent<Timer>();
		startTimer.raceStart = false;
		startTimer.forceBeginTimer = false;
		m_Camera.enabled = false;

		if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track01 || 
			GameGlobals.Get().Environment == GameGlobals.Environments.eE_NewMumbai_Track02)
		{
			m_ObjectiveMessage.text = "GET TO THE CHOPPER";
		}
		else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track01 ||
					GameGlobals.Get().Environment == GameGlobals.Environments.eE_Industrial_Track02)
		{
			m_ObjectiveMessage.text = "DIFFUSE THE BOMB";
		}
		else if (GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track01 ||
					GameGlobals.Get().Environment == GameGlobals.Environments.eE_OldMumbai_Track02)
		{
			m_ObjectiveMessage.text = "REACH THE CRYSTAL MONOLITH";
		}
	}

	// Update is called once per frame
	void Update()
	{
		// With the default showTime of 3, the camera turns on at 1.5 seconds left and the Timer is
		// forced to begin at 0. The text follows the timer from -0.25, and the screen destroys
		// itself at -4, about 7 seconds after it starts.
		showTime -= Time.deltaTime;

		if (showTime <= 1.5f && m_Camera.enabled == false)
		{
			m_Camera.enabled = true;
		}

		if (showTime <= 0)
		{
			startTimer.forceBeginTimer = true;
			if (showTime < -0.25f)
			{
				// A seconds value of 0 shows GO instead of a number.
				if (startTimer.seconds == 0)
				{
					m_ObjectiveMessage.text = "GO!!!!";
				}
				else
				{
					m_ObjectiveMessage.text = "" + startTimer.seconds;
				}

				// Only alpha is taken from the timer; the RGB values of the current material color
				// are kept.
				m_ObjectiveMessage.GetComponent<Renderer>().material.color = new Color(m_ObjectiveMessage.GetComponent<Renderer>().material.color.r,
																					m_ObjectiveMessage.GetComponent<Renderer>().material.color.g,
																					m_ObjectiveMessage.GetComponent<Renderer>().material.color.b,
																					startTimer.alpha);
			}
		}

		if (showTime <= -4)
		{
			Destroy(this.gameObject);
		}
	}
	#endregion
}
