// Stand-in for the SwipeControl carousel script (outside code, absent here): a finger or mouse drag across
// the screen steps an index (currentValue) between 0 and maxValue; smoothValue follows the drag and then
// eases to currentValue, so callers can lay items out around it.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public bool allowInput = true;
	public int maxValue;
	public int currentValue;
	public int startValue;
	public float partWidth;
	public float smoothValue;
	public Rect leftEdgeRectForClickSwitch;
	public Rect rightEdgeRectForClickSwitch;

	Rect m_MouseRect;
	bool m_Pressed, m_Dragging;
	Vector2 m_PressPos;
	int m_PressValue;

	public void SetMouseRect(Rect rect)
	{
		m_MouseRect = rect;
	}

	void Start()
	{
		currentValue = startValue;
		smoothValue = startValue;
	}

	void Update()
	{
		if (allowInput)
			ReadInput();
		if (!m_Dragging)
		{
			smoothValue = Mathf.Lerp(smoothValue, currentValue, Mathf.Clamp01(Time.deltaTime * 10f));
			if (Mathf.Abs(smoothValue - currentValue) < 0.001f)
				smoothValue = currentValue;
		}
	}

	// The drag distance along the carousel's axis (x here, y for SwipeControlY).
	protected virtual float Axis(Vector2 delta)
	{
		return delta.x;
	}

	void ReadInput()
	{
		bool down;
		Vector2 pos;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
			pos = touch.position;
		}
		else
		{
			down = Input.GetMouseButton(0);
			pos = Input.mousePosition;
		}
		float width = partWidth > 0f ? partWidth : Screen.height * 0.25f;
		if (down && !m_Pressed)
		{
			m_Pressed = true;
			m_Dragging = Inside(m_MouseRect, pos);
			m_PressPos = pos;
			m_PressValue = currentValue;
		}
		else if (down && m_Dragging)
		{
			smoothValue = Mathf.Clamp(m_PressValue - Axis(pos - m_PressPos) / width, 0f, maxValue);
		}
		else if (!down && m_Pressed)
		{
			m_Pressed = false;
			if (m_Dragging)
			{
				float delta = Axis(pos - m_PressPos);
				if (Mathf.Abs(delta) >= 10f)
				{
					// A deliberate swipe moves at least one step; dragging the finger left (or down) moves on.
					int steps = Mathf.RoundToInt(delta / width);
					if (steps == 0)
						steps = delta > 0f ? 1 : -1;
					currentValue = Mathf.Clamp(m_PressValue - steps, 0, maxValue);
				}
				else if (Inside(leftEdgeRectForClickSwitch, pos))
					currentValue = Mathf.Clamp(currentValue - 1, 0, maxValue);
				else if (Inside(rightEdgeRectForClickSwitch, pos))
					currentValue = Mathf.Clamp(currentValue + 1, 0, maxValue);
			}
			m_Dragging = false;
		}
	}

	static bool Inside(Rect r, Vector2 p)
	{
		return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
	}
}
