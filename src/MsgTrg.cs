using UnityEngine;

/// <summary>
/// Trigger that reports a fixed progression value to a level manager when a player enters.
/// </summary>
public class MsgTrg : MonoBehaviour {

	public int _levelProgressionVal;
	public Transform _lvlMgr;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	void OnTriggerEnter(Collider other)
	{
		// Matches any tag containing "Player", not only an exact tag.
		if(other.gameObject.tag.Contains("Player"))
			_lvlMgr.gameObject.SendMessage("SetLvlProgressionVal", _levelProgressionVal);
	}
}
