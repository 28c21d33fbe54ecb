using UnityEngine;

/// <summary>
/// The 3-D menu's achievements screen. UIManager hands it the presses under "AchievementsScreen";
/// BACK is handled by UIManager itself and the screen has no other button.
/// </summary>
public class Achievements : ScreenManager
{
	public void OnClick(Transform button)
	{
	}
}
