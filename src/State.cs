/*
 * Abstract base for states, each carrying a name and numeric ID fixed at construction.
 */
using UnityEngine;

public abstract class State
{
	string m_Name;
	protected State( string name, uint uniqueID) 
	{ 
		m_Name = name; 
		m_UniqueID = uniqueID; 
	}
	
	public string Name
	{
		get
		{
			return m_Name;
		}
	}
	
	uint m_UniqueID;
	public uint ID
	{
		get
		{
			return m_UniqueID;
		}
	}
}
