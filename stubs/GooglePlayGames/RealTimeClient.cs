// Stand-in for Google Play Games' real-time multiplayer (plug-in absent): Participant, Invitation, the listener
// interface and the RealTime client. A room joins two game processes on this machine over loopback TCP. Quick
// games meet on the port named by the setting PLAYGAMES_PORT (default 47777): the first listens on 127.0.0.1:port,
// the second connects. A game created with invitations listens on the next port; accepting an invitation connects
// there, and with no created game waiting the room does not connect. Frames are length-prefixed: [int32 length]
// [kind][payload], kind 0 = hello ("id\nname"), kind 1 = message ([reliable][bytes]). Listener callbacks are queued
// by the socket thread and raised on the game's main thread by a hidden runner object's Update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Participant
	{
		public string ParticipantId { get; private set; }
		public string DisplayName { get; private set; }
		public Participant(string id, string name) { ParticipantId = id; DisplayName = name; }
	}

	public class Invitation
	{
		public Participant Inviter { get; private set; }
	}

	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnParticipantLeft(Participant participant);
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	/// <summary>Drains the queued room callbacks on the main thread, once a frame.</summary>
	public class PlayGamesRunner : MonoBehaviour
	{
		void Update() { RealTimeClient.Tick(); }
	}

	public class RealTimeClient
	{
		class Room
		{
			public RealTimeMultiplayerListener Listener;
			public TcpListener Server;
			public TcpClient Client;
			public NetworkStream Stream;
			public readonly object WriteLock = new object();
			public bool Closed, Connected;
			public Participant Self, Other;
			public float Progress, NextProgress;
		}

		static Room sRoom;
		static PlayGamesRunner sRunner;
		static readonly Queue<Action> sQueue = new Queue<Action>();

		internal RealTimeClient() { }

		/// <summary>The rendezvous port: the setting PLAYGAMES_PORT, 47777 when unset.</summary>
		static int Port
		{
			get { int p; return int.TryParse(Environment.GetEnvironmentVariable("PLAYGAMES_PORT"), out p) ? p : 47777; }
		}

		/// <summary>How a room is joined: a quick game meets another quick game, an acceptance a created game.</summary>
		enum Kind { Quick, Create, Accept }

		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Join(listener, Kind.Quick); }
		public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Join(listener, Kind.Create); }
		public void AcceptFromInbox(RealTimeMultiplayerListener listener) { Join(listener, Kind.Accept); }
		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener) { Join(listener, Kind.Accept); }

		public void LeaveRoom()
		{
			Room r = sRoom;
			if (r == null) return;
			sRoom = null;
			lock (r)
			{
				r.Closed = true;
				if (r.Server != null) r.Server.Stop();
				if (r.Client != null) r.Client.Close();
			}
			Enqueue(() => r.Listener.OnLeftRoom());
		}

		public void SendMessageToAll(bool reliable, byte[] data)
		{
			Room r = sRoom;
			if (r == null || !r.Connected || r.Other == null) return;
			byte[] payload = new byte[data.Length + 1];
			payload[0] = (byte)(reliable ? 1 : 0);
			Buffer.BlockCopy(data, 0, payload, 1, data.Length);
			try { WriteFrame(r, 1, payload); } catch (Exception) { } // a closed peer is reported by the reading thread
		}

		public Participant GetSelf()
		{
			return sRoom != null && sRoom.Self != null ? sRoom.Self : new Participant(string.Empty, PlayGamesPlatform.PlayerName);
		}

		/// <summary>Self and the other player once the room is connected, ordered by id (the same order on both sides).</summary>
		public List<Participant> GetConnectedParticipants()
		{
			List<Participant> list = new List<Participant>();
			Room r = sRoom;
			if (r == null || !r.Connected) return list;
			list.Add(r.Self);
			if (r.Other != null) list.Add(r.Other);
			list.Sort((a, b) => string.CompareOrdinal(a.ParticipantId, b.ParticipantId));
			return list;
		}

		public Participant GetParticipant(string participantId)
		{
			return GetConnectedParticipants().Find(p => p.ParticipantId == participantId);
		}

		void Join(RealTimeMultiplayerListener listener, Kind kind)
		{
			LeaveRoom();
			if (sRunner == null)
			{
				GameObject go = new GameObject("PlayGamesRunner");
				UnityEngine.Object.DontDestroyOnLoad(go);
				sRunner = go.AddComponent<PlayGamesRunner>();
			}
			Room r = new Room { Listener = listener, NextProgress = Time.realtimeSinceStartup };
			sRoom = r;
			Thread t = new Thread(() => Rendezvous(r, kind));
			t.IsBackground = true;
			t.Start();
		}

		internal static void Tick()
		{
			Room r = sRoom;
			if (r != null && !r.Connected && !r.Closed && Time.realtimeSinceStartup >= r.NextProgress)
			{
				r.NextProgress = Time.realtimeSinceStartup + 1f;
				r.Listener.OnRoomSetupProgress(r.Progress);
				r.Progress = Mathf.Min(r.Progress + 10f, 90f);
			}
			// One at a time: if a callback throws, the rest stay queued for the next frame.
			for (int n = Count(); n > 0; n--)
			{
				Action a;
				lock (sQueue) { if (sQueue.Count == 0) break; a = sQueue.Dequeue(); }
				a();
			}
		}

		static int Count() { lock (sQueue) return sQueue.Count; }
		static void Enqueue(Action a) { lock (sQueue) sQueue.Enqueue(a); }
		// Room callbacks are dropped once the room was left.
		static void Post(Room r, Action a) { Enqueue(() => { if (!r.Closed) a(); }); }

		static void Rendezvous(Room r, Kind kind)
		{
			int port = kind == Kind.Quick ? Port : Port + 1;
			while (!r.Closed)
			{
				if (kind != Kind.Create)
				{
					TcpClient c = new TcpClient();
					try { c.Connect(IPAddress.Loopback, port); Run(r, c, false); return; }
					catch (SocketException) { c.Close(); }
					// No invitation to accept: the room does not connect.
					if (kind == Kind.Accept) { Post(r, () => r.Listener.OnRoomConnected(false)); return; }
				}
				TcpListener l = new TcpListener(IPAddress.Loopback, port);
				try { l.Start(); }
				catch (SocketException) { Thread.Sleep(100); continue; } // the other side has just started listening, or another created game waits
				lock (r) { if (r.Closed) { l.Stop(); return; } r.Server = l; }
				TcpClient a;
				try { a = l.AcceptTcpClient(); }
				catch (Exception) { return; } // stopped by LeaveRoom
				finally { l.Stop(); }
				Run(r, a, true);
				return;
			}
		}

		static void Run(Room r, TcpClient c, bool host)
		{
			lock (r)
			{
				if (r.Closed) { c.Close(); return; }
				c.NoDelay = true;
				r.Client = c;
				r.Stream = c.GetStream();
			}
			Participant self = new Participant(host ? "p_1" : "p_2", PlayGamesPlatform.PlayerName);
			Participant other = null;
			try
			{
				WriteFrame(r, 0, Encoding.UTF8.GetBytes(self.ParticipantId + "\n" + self.DisplayName));
				BinaryReader rd = new BinaryReader(r.Stream);
				while (true)
				{
					int len = rd.ReadInt32();
					byte[] body = rd.ReadBytes(len);
					if (len < 1 || body.Length < len) break;
					if (body[0] == 0 && other == null)
					{
						string[] hello = Encoding.UTF8.GetString(body, 1, len - 1).Split(new[] { '\n' }, 2);
						Participant o = other = new Participant(hello[0], hello.Length > 1 ? hello[1] : hello[0]);
						Post(r, () => { r.Self = self; r.Other = o; r.Connected = true; });
						Post(r, () => r.Listener.OnPeersConnected(new[] { o.ParticipantId }));
						Post(r, () => r.Listener.OnRoomConnected(true));
					}
					else if (body[0] == 1 && other != null)
					{
						bool reliable = body[1] != 0;
						byte[] data = new byte[len - 2];
						Buffer.BlockCopy(body, 2, data, 0, data.Length);
						string from = other.ParticipantId;
						Post(r, () => r.Listener.OnRealTimeMessageReceived(reliable, from, data));
					}
				}
			}
			catch (Exception) { } // end of stream: the peer closed, or LeaveRoom closed the socket
			if (r.Closed) return;
			if (other == null) { Post(r, () => r.Listener.OnRoomConnected(false)); return; }
			Participant gone = other;
			Post(r, () => r.Other = null);
			Post(r, () => r.Listener.OnParticipantLeft(gone));
			Post(r, () => r.Listener.OnPeersDisconnected(new[] { gone.ParticipantId }));
		}

		static void WriteFrame(Room r, byte kind, byte[] payload)
		{
			byte[] frame = new byte[5 + payload.Length];
			BitConverter.GetBytes(payload.Length + 1).CopyTo(frame, 0);
			frame[4] = kind;
			payload.CopyTo(frame, 5);
			lock (r.WriteLock) r.Stream.Write(frame, 0, frame.Length);
		}
	}
}
