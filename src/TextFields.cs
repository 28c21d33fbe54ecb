using UnityEngine;

/// <summary>
/// IMGUI text box of the older screens, captioned with Name on its left; keeps what was typed into it.
/// </summary>
[System.Serializable]
public class TextFields
{
	public Rect Definedrect;
	public string Name = string.Empty;
	public bool parentActive = true;
	protected string m_Text = string.Empty;

	public void Draw()
	{
		if (!parentActive)
		{
			return;
		}
		Rect rect = GUIHelper.screenRect(Definedrect, true);
		GUI.Label(new Rect(rect.x - rect.width, rect.y, rect.width, rect.height), Name);
		m_Text = Edit(rect);
	}

	protected virtual string Edit(Rect rect)
	{
		return GUI.TextField(rect, m_Text);
	}
}
