using UnityEngine;

/// <summary>
/// IMGUI picture of the older screens and the loader: draws texture over Definedrect (fractions of the
/// screen; a negative width mirrors it).
/// </summary>
[System.Serializable]
public class Sprite
{
	public Rect Definedrect;
	public Texture texture;
	public bool isActive = true;
	public bool parentActive = true;

	public void Draw()
	{
		if (isActive && parentActive && texture != null)
		{
			GUI.DrawTexture(GUIHelper.screenRect(Definedrect, true), texture);
		}
	}
}
