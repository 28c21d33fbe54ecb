using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the older IMGUI screens and pop-ups: the screen's state for GUIHelper's navigation and the
/// widget lists that MenuScreens and PopUpWindow draw. An active screen fades in over half a second.
/// </summary>
public class BaseGameScreen : MonoBehaviour
{
	public bool isScreenActive;
	public bool addToPrevScrList;
	public float alpha;
	public int ScreenLayer;
	public GUISkin customSkin;
	public GUIHelper.ScreenList screentype;

	public List<Panel> Panels = new List<Panel>();
	public List<Buttons> buttons = new List<Buttons>();
	public List<SelectionGrid> selectiongrid = new List<SelectionGrid>();
	public List<RadioButtons> radiobuttons = new List<RadioButtons>();
	public List<TextFields> textfields = new List<TextFields>();
	public List<Label> labels = new List<Label>();
	public List<ScrollList> Scroll = new List<ScrollList>();
	public List<Sprite> sprites = new List<Sprite>();

	public virtual void Update()
	{
		if (isScreenActive && alpha < 1.0f)
		{
			alpha = Mathf.Min(1.0f, alpha + Time.deltaTime * 2.0f);
		}
	}

	/// <summary>
	/// Called by GUIHelper when the screen is shown again; each screen restores its layer and history flag.
	/// </summary>
	public virtual void Reset()
	{
	}
}
