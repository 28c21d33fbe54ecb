/// <summary>
/// IMGUI set of options of which one is on, one under another; a press switches to that option.
/// </summary>
[System.Serializable]
public class RadioButtons : SelectionGrid
{
	protected override string Caption(int index)
	{
		return (index == selected ? "(o) " : "( ) ") + Names[index];
	}
}
