using UnityEngine;

/// <summary>
/// IMGUI box behind a group of widgets on the older screens; Definedrect is in fractions of the screen.
/// </summary>
[System.Serializable]
public class Panel
{
	public Rect Definedrect;
	public bool isActive = true;
	public bool parentActive = true;

	public void Draw()
	{
		if (isActive && parentActive)
		{
			GUI.Box(GUIHelper.screenRect(Definedrect, true), string.Empty);
		}
	}
}
