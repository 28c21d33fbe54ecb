// Stand-in for the SmartFox 2X client's Sfs2X.SmartFox (library absent): connects to the in-process stand-in of the
// game's server (GameServer.cs) whatever host is named (no network), hands it the requests sent, and dispatches the
// events it answers with from ProcessEvents (the game calls it every frame), in the order they were raised.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

namespace Sfs2X
{
	public class SmartFox
	{
		readonly Dictionary<string, List<EventListenerDelegate>> mListeners = new Dictionary<string, List<EventListenerDelegate>>();
		readonly Queue<BaseEvent> mEvents = new Queue<BaseEvent>();

		public bool IsConnected { get; internal set; }
		internal User MySelf { get; set; }
		public Room LastJoinedRoom { get; internal set; }

		public void Connect(string host, int port)
		{
			Debug.Log("[SmartFox] " + host + ":" + port + " -> the in-process game server");
			GameServer.Connect(this);
		}

		public void Send(IRequest request)
		{
			if (IsConnected) GameServer.Handle(this, request);
			else Debug.LogWarning("[SmartFox] not connected: request dropped");
		}

		public void AddEventListener(string type, EventListenerDelegate listener)
		{
			if (!mListeners.ContainsKey(type)) mListeners[type] = new List<EventListenerDelegate>();
			mListeners[type].Add(listener);
		}

		public void ProcessEvents()
		{
			while (mEvents.Count > 0)
			{
				BaseEvent e = mEvents.Dequeue();
				if (mListeners.ContainsKey(e.Type))
					foreach (EventListenerDelegate l in mListeners[e.Type].ToArray()) l(e);
			}
		}

		internal void Raise(string type, Hashtable args) { mEvents.Enqueue(new SFSEvent(type, args)); }
	}
}
