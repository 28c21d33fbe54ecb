using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// IMGUI list of labels and buttons placed in fractions of the list's own rect. Content wider than the
/// list is scrolled sideways by half a list width with the arrow buttons; items outside are not drawn.
/// </summary>
[System.Serializable]
public class ScrollList
{
	public Rect Definedrect;
	public List<Label> labels = new List<Label>();
	public List<Buttons> buttons = new List<Buttons>();
	public bool parentActive = true;
	private float m_Scroll;

	public void Draw()
	{
		if (!parentActive)
		{
			return;
		}
		Rect area = GUIHelper.screenRect(Definedrect, true);
		GUI.Box(area, string.Empty);

		float contentWidth = 1.0f;
		foreach (Buttons button in buttons)
		{
			contentWidth = Wider(contentWidth, button.Definedrect);
		}
		foreach (Label label in labels)
		{
			contentWidth = Wider(contentWidth, label.Definedrect);
		}
		if (contentWidth > 1.0f)
		{
			float arrow = area.height * 0.2f;
			if (GUI.Button(new Rect(area.x, area.y + area.height - arrow, arrow, arrow), "<"))
			{
				m_Scroll = Mathf.Clamp(m_Scroll - 0.5f, 0.0f, contentWidth - 1.0f);
			}
			if (GUI.Button(new Rect(area.x + area.width - arrow, area.y + area.height - arrow, arrow, arrow), ">"))
			{
				m_Scroll = Mathf.Clamp(m_Scroll + 0.5f, 0.0f, contentWidth - 1.0f);
			}
		}

		foreach (Label label in labels)
		{
			if (IsShown(label.Definedrect))
			{
				label.DrawAt(Place(area, label.Definedrect));
			}
		}
		foreach (Buttons button in buttons)
		{
			if (IsShown(button.Definedrect))
			{
				button.DrawAt(Place(area, button.Definedrect));
			}
		}
	}

	private float Wider(float width, Rect item)
	{
		return item.x + item.width > width ? item.x + item.width : width;
	}

	private bool IsShown(Rect item)
	{
		return item.x - m_Scroll >= -0.001f && item.x + item.width - m_Scroll <= 1.001f;
	}

	private Rect Place(Rect area, Rect item)
	{
		return new Rect(area.x + (item.x - m_Scroll) * area.width, area.y + item.y * area.height, item.width * area.width, item.height * area.height);
	}
}
