using UnityEngine;

/// <summary>
/// IMGUI grid of choices (Names, xCount per row) of which one is selected; a press selects that cell.
/// </summary>
[System.Serializable]
public class SelectionGrid
{
	public Rect Definedrect;
	public string[] Names = new string[0];
	public int xCount = 1;
	public int selected;
	public bool parentActive = true;

	public void Draw()
	{
		if (!parentActive || Names.Length == 0)
		{
			return;
		}
		Rect area = GUIHelper.screenRect(Definedrect, true);
		int columns = xCount > 1 ? xCount : 1;
		int rows = (Names.Length + columns - 1) / columns;
		float width = area.width / columns;
		float height = area.height / rows;
		for (int i = 0; i < Names.Length; i++)
		{
			Rect cell = new Rect(area.x + (i % columns) * width, area.y + (i / columns) * height, width, height);
			if (GUI.Button(cell, Caption(i)))
			{
				selected = i;
			}
		}
	}

	protected virtual string Caption(int index)
	{
		return index == selected ? "[" + Names[index] + "]" : Names[index];
	}
}
