/*
 * Keeps player stats in a dictionary and in Unity PlayerPrefs, keyed by GameGlobals.PlayerStats
 * member names. The constructor loads the dictionary from PlayerPrefs, and saves go through
 * SetData, which writes both stores together.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDataHandler  {
	
	private Dictionary <string, int> playerData = new Dictionary<string, int>();

	public PlayerDataHandler()
	{
		playerData = new Dictionary <string, int>();
		UpdateDictionary();
	}

	void UpdateDictionary()
	{
		Debug.Log("Fetching Local Data..");
		// Covers every PlayerStats member except the last, casting index i to the member with that
		// value.
		for(int i=0; i<System.Enum.GetNames(typeof(GameGlobals.PlayerStats)).Length-1; ++i)
		{
			string key = System.Enum.GetName(typeof(GameGlobals.PlayerStats), (GameGlobals.PlayerStats)i);
			// A key that was never saved reads as 0.
			int data = PlayerPrefs.GetInt(key);
			if(!playerData.ContainsKey(key))
			{
				Debug.Log(key + " : "+data);
				playerData.Add(key, data);
			}
		}

		Debug.Log("Local Data fetched");
	}

	void SetData(string a_key, int a_value)
	{
		if(playerData.ContainsKey(a_key))
		{
			Debug.Log("Saving data : "+a_key + " : " + a_value);
			PlayerPrefs.SetInt(a_key, a_value);
			playerData[a_key] = a_value;
		}
		else
		{
			playerData.Add(a_key, 0);
			// The second call now finds the key and saves it.
			SetData(a_key, a_value);
		}
	}

	public int GetData(string a_key)
	{
		if(playerData.ContainsKey(a_key))
		{
			return playerData[a_key];
		}
		Debug.Log(" :: Inavalid Key : "+a_key);
		return -1;
	}

	public void SaveData()
	{
		for(int i=0; i<System.Enum.GetNames(typeof(GameGlobals.PlayerStats)).Length-1; ++i)
		{
			string key = System.Enum.GetName(typeof(GameGlobals.PlayerStats), (GameGlobals.PlayerStats)i);
			// player1Stats is read by the same index i, so its order must follow the enum's.
			int data = GameGlobals.player1Stats[i];
			SetData(key, data);
		}
	}

	public int[] GetPlayerLocalData()
	{
		List<int> dataValues = new List<int>();
		foreach(KeyValuePair<string,int> entry in playerData)
		{
			dataValues.Add(entry.Value);
		}
		return dataValues.ToArray();
	}

	public void UpdateData(GameGlobals.PlayerStats localData, int dataValue)
	{
		string key = localData.ToString();
		// Keys not loaded at construction, including the last enum member, are ignored.
		if(playerData.ContainsKey(key))
			SetData(key, dataValue);
	}
}
