// Stand-in for the SmartFox 2X client's Sfs2X.Entities.Data ISFSObject / SFSObject (library absent): a typed
// key-value holder for the data sent to and from the server.
using System;
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		bool ContainsKey(string key);
		string[] GetKeys();
		int GetInt(string key);
		string GetUtfString(string key);
		string[] GetUtfStringArray(string key);
		void PutInt(string key, int value);
		void PutUtfString(string key, string value);
		void PutUtfStringArray(string key, string[] value);
	}

	public class SFSObject : ISFSObject
	{
		readonly Dictionary<string, object> mData = new Dictionary<string, object>();
		public static SFSObject NewInstance() { return new SFSObject(); }

		object Get(string key) { object v; return mData.TryGetValue(key, out v) ? v : null; }
		public bool ContainsKey(string key) { return mData.ContainsKey(key); }
		public string[] GetKeys() { return new List<string>(mData.Keys).ToArray(); }
		public int GetInt(string key) { return Convert.ToInt32(Get(key)); }
		public string GetUtfString(string key) { return (string)Get(key); }
		public string[] GetUtfStringArray(string key) { return (string[])Get(key); }
		public void PutInt(string key, int value) { mData[key] = value; }
		public void PutUtfString(string key, string value) { mData[key] = value; }
		public void PutUtfStringArray(string key, string[] value) { mData[key] = value; }
	}
}
