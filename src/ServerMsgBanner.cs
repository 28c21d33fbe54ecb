/*
 * Scrolls a server message. On enable the text is reset to local (0, 0, -1). After 2 seconds it
 * moves left by `m_ScrollingSpeed` units per second, and once its renderer is no longer visible to
 * any camera it snaps back and waits 2 seconds again.
 */
using UnityEngine;

public class ServerMsgBanner : MonoBehaviour {

	public TextMesh m_MsgToScroll;
	public float m_ScrollingSpeed;
	private float _timeToStartScroll;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		_timeToStartScroll = 0;
		m_MsgToScroll.transform.localPosition = new Vector3(0,0,-1);
	}
	
	// Update is called once per frame
	void Update () {

		_timeToStartScroll += Time.deltaTime;
		if(_timeToStartScroll > 2.0f)
		{
			ScrollText(m_MsgToScroll.transform);
		}
	}
	
	private void ScrollText(Transform scrollText)
	{
		scrollText.localPosition -= new Vector3(Time.deltaTime * m_ScrollingSpeed,0,0);
		// `isVisible` is true if any camera renders the object, including the editor's scene view.
		if(!scrollText.GetComponent<Renderer>().isVisible)
		{
			scrollText.localPosition = new Vector3(0,0,-1);
			_timeToStartScroll = 0;
		}
	}
}
