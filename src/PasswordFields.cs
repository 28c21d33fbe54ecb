using UnityEngine;

/// <summary>
/// Text box whose text is shown masked.
/// </summary>
[System.Serializable]
public class PasswordFields : TextFields
{
	protected override string Edit(Rect rect)
	{
		return GUI.PasswordField(rect, m_Text, '*');
	}
}
