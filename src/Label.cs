using UnityEngine;

/// <summary>
/// IMGUI text of the older screens: Name is the text, Definedrect its place in fractions of the screen.
/// A stylized label uses its own style, its font scaled by fontSizeMultiplier.
/// </summary>
[System.Serializable]
public class Label
{
	public Rect Definedrect;
	public string Name = string.Empty;
	public bool Stylize;
	public GUIStyle style = new GUIStyle();
	public float fontSizeMultiplier = 1.0f;
	public bool isActive = true;
	public bool parentActive = true;
	public bool isVisible = true;

	public void Draw()
	{
		DrawAt(GUIHelper.screenRect(Definedrect, true));
	}

	internal void DrawAt(Rect rect)
	{
		if (!isActive || !parentActive || !isVisible)
		{
			return;
		}
		if (Stylize)
		{
			style.fontSize = Mathf.RoundToInt(Screen.height / 30.0f * fontSizeMultiplier);
			GUI.Label(rect, Name, style);
		}
		else
		{
			GUI.Label(rect, Name);
		}
	}
}
