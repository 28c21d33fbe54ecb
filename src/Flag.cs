using UnityEngine;

/// <summary>
/// A set of bits: each flag value is one or more bits to set, clear or test.
/// </summary>
public class Flag
{
	private uint m_Flags;

	public void SetFlag(uint flag)
	{
		m_Flags |= flag;
	}

	public void ClearFlag(uint flag)
	{
		m_Flags &= ~flag;
	}

	public bool CheckFlag(uint flag)
	{
		return (m_Flags & flag) != 0;
	}
}
