using UnityEngine;

public class ScrollListItemButton : MonoBehaviour {
	public Texture m_Normal;
	public Texture m_Active;
	/// <summary>
	/// Holds two textures, normal and active, for showing the entry's state.
	/// </summary>
	bool _isToggled;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
