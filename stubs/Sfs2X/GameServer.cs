// Stand-in for the game's SmartFox server and its zone extension (server absent): in-process, no network. Keeps the
// users, their settings (e-mail, password), friends and scores in sfs_server.json under Application.persistentDataPath
// and answers the extension commands the scripts read, as EXTENSION_RESPONSE events {"cmd", "params"}:
//   ManageSettings {email, password}        -> ManageSettings {result: 1 saved, 0 e-mail taken by another user}
//   ChangeUserName {username}               -> ChangeUserName {result: 1 renamed, -1 name taken}
//   FriendsList {}                          -> FriendsList {usernameList: friends}
//   FacebookFriendsList {category, usernameList: ids} -> FacebookFriendsList {usernameList: "name, krystals, value"}
//   FindFriends {search}                    -> FindFriends {usernameList: names containing it}
//   SendInvite {username}                   -> SendInvite {result: 1 friend kept, -1 no such user}
//   DMRegister {}                           -> DMRegResult {result: 1 registered, -2 no e-mail saved}
//   Leaderboard {category, startRow, numRows} -> Leaderboard {startRow, numRows, totalRows, userRank, category,
//                                              categoryValue, usernameList: "name, krystals, value"}
//   UpdateStats {category name: int, ...}   -> UpdateStats {result: 1} (the scores are kept)
//   SendPasswordMail {email: name or e-mail} -> SendPasswordMail {result: 3 sent, 4 no such user or e-mail, 7 no e-mail}
// Only SendPasswordMail is answered before login. Login makes an account on first use of a name (an empty name gets
// "GUEST<n>"); a wrong password is a LOGIN_ERROR.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X
{
	static class GameServer
	{
		class Account
		{
			public string Name, Password = "", Email = "";
			public bool Registered;
			public List<string> Friends = new List<string>();
			public Dictionary<string, int> Scores = new Dictionary<string, int>();
		}

		class Store { public List<Account> Users = new List<Account>(); }

		static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static Store sStore;
		static string sPath;
		static readonly Dictionary<SmartFox, Account> sSessions = new Dictionary<SmartFox, Account>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "sfs_server.json"); } }

		static void Load()
		{
			if (sStore != null && sPath == FilePath) return;
			sPath = FilePath;
			sStore = File.Exists(sPath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(sPath), sJson) : new Store();
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			File.WriteAllText(sPath, JsonSerializer.Serialize(sStore, sJson));
		}

		static Account Find(string name)
		{
			return sStore.Users.Find(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		static Hashtable Args(params object[] kv)
		{
			Hashtable h = new Hashtable();
			for (int i = 0; i < kv.Length; i += 2) h[kv[i]] = kv[i + 1];
			return h;
		}

		static string Str(ISFSObject p, string key) { return p.ContainsKey(key) ? p.GetUtfString(key) ?? "" : ""; }

		internal static void Connect(SmartFox sfs)
		{
			Load();
			sfs.IsConnected = true;
			sfs.Raise(SFSEvent.CONNECTION, Args("success", true));
		}

		internal static void Handle(SmartFox sfs, IRequest request)
		{
			Load();
			Account me;
			sSessions.TryGetValue(sfs, out me);
			if (request is LoginRequest) Login(sfs, (LoginRequest)request);
			else if (request is LogoutRequest)
			{
				sSessions.Remove(sfs);
				sfs.MySelf = null;
				sfs.LastJoinedRoom = null;
				sfs.Raise(SFSEvent.LOGOUT, Args());
			}
			else if (me == null && !(request is ExtensionRequest && ((ExtensionRequest)request).Command == "SendPasswordMail"))
				Debug.LogWarning("[game server] not logged in: request dropped");
			else if (request is JoinRoomRequest)
			{
				Room room = new Room(((JoinRoomRequest)request).Name);
				sfs.LastJoinedRoom = room;
				sfs.Raise(SFSEvent.ROOM_JOIN, Args("room", room));
			}
			else if (request is LeaveRoomRequest)
			{
				Room room = sfs.LastJoinedRoom;
				sfs.LastJoinedRoom = null;
				if (room != null) sfs.Raise(SFSEvent.USER_EXIT_ROOM, Args("user", sfs.MySelf, "room", room));
			}
			else if (request is ExtensionRequest)
			{
				ExtensionRequest ext = (ExtensionRequest)request;
				string cmd = ext.Command;
				ISFSObject reply = Extension(sfs, me, ref cmd, ext.Params);
				sfs.Raise(SFSEvent.EXTENSION_RESPONSE, Args("cmd", cmd, "params", reply));
			}
		}

		static void Login(SmartFox sfs, LoginRequest req)
		{
			string name = req.UserName ?? "";
			if (name == "") name = "GUEST" + (sStore.Users.Count + 1);
			Account a = Find(name);
			if (a == null)
			{
				a = new Account { Name = name, Password = req.Password ?? "" };
				sStore.Users.Add(a);
				Save();
			}
			else if (a.Password != "" && a.Password != (req.Password ?? ""))
			{
				sfs.Raise(SFSEvent.LOGIN_ERROR, Args("errorMessage", "Wrong password for " + a.Name, "errorCode", 2));
				return;
			}
			sSessions[sfs] = a;
			sfs.MySelf = new User(a.Name, true);
			sfs.Raise(SFSEvent.LOGIN, Args("user", sfs.MySelf));
		}

		static string Row(Account a, string category)
		{
			return a.Name + ", " + Score(a, "totalKrystals") + ", " + Score(a, category);
		}

		static int Score(Account a, string category) { int v; return a.Scores.TryGetValue(category, out v) ? v : 0; }

		static ISFSObject Extension(SmartFox sfs, Account me, ref string cmd, ISFSObject p)
		{
			SFSObject r = SFSObject.NewInstance();
			switch (cmd)
			{
				case "ManageSettings":
				{
					string email = Str(p, "email");
					string password = Str(p, "password");
					Account other = sStore.Users.Find(a => a != me && email != "" && string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
					// An empty password, or an e-mail another user has, is refused and changes nothing.
					bool ok = other == null && password != "";
					if (ok)
					{
						me.Email = email;
						me.Password = password;
						Save();
					}
					r.PutInt("result", ok ? 1 : 0);
					break;
				}
				case "ChangeUserName":
				{
					string name = Str(p, "username");
					bool ok = name != "" && Find(name) == null;
					if (ok)
					{
						foreach (Account a in sStore.Users)
							for (int i = 0; i < a.Friends.Count; i++)
								if (a.Friends[i] == me.Name) a.Friends[i] = name;
						me.Name = name;
						sfs.MySelf = new User(name, true);
						Save();
					}
					r.PutInt("result", ok ? 1 : -1);
					break;
				}
				case "FriendsList":
					r.PutUtfStringArray("usernameList", me.Friends.ToArray());
					break;
				case "FacebookFriendsList":
				{
					string category = Str(p, "category");
					List<string> rows = new List<string>();
					string[] ids = p.ContainsKey("usernameList") ? p.GetUtfStringArray("usernameList") : new string[0];
					foreach (string id in ids)
					{
						Account a = Find(id);
						if (a != null) rows.Add(Row(a, category));
					}
					r.PutUtfStringArray("usernameList", rows.ToArray());
					break;
				}
				case "FindFriends":
				{
					string search = Str(p, "search");
					List<string> names = new List<string>();
					foreach (Account a in sStore.Users)
						if (a != me && a.Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0) names.Add(a.Name);
					r.PutUtfStringArray("usernameList", names.ToArray());
					break;
				}
				case "SendInvite":
				{
					Account a = Find(Str(p, "username"));
					if (a != null && a != me && !me.Friends.Contains(a.Name)) { me.Friends.Add(a.Name); Save(); }
					r.PutInt("result", a != null && a != me ? 1 : -1);
					break;
				}
				case "DMRegister":
					cmd = "DMRegResult";
					if (me.Email != "") { me.Registered = true; Save(); }
					r.PutInt("result", me.Email != "" ? 1 : -2);
					break;
				case "Leaderboard":
				{
					string category = Str(p, "category");
					List<Account> board = new List<Account>(sStore.Users);
					board.Sort((a, b) => Score(a, category) != Score(b, category) ? Score(b, category).CompareTo(Score(a, category)) : string.CompareOrdinal(a.Name, b.Name));
					int start = Math.Max(0, p.ContainsKey("startRow") ? p.GetInt("startRow") : 0);
					int count = Math.Max(0, Math.Min(p.ContainsKey("numRows") ? p.GetInt("numRows") : 10, board.Count - start));
					List<string> rows = new List<string>();
					for (int i = start; i < start + count; i++) rows.Add(Row(board[i], category));
					r.PutInt("startRow", start);
					r.PutInt("numRows", count);
					r.PutInt("totalRows", board.Count);
					r.PutInt("userRank", board.IndexOf(me) + 1);
					r.PutUtfString("category", category);
					r.PutInt("categoryValue", Score(me, category));
					r.PutUtfStringArray("usernameList", rows.ToArray());
					break;
				}
				case "UpdateStats":
					foreach (string key in p.GetKeys()) me.Scores[key] = p.GetInt(key);
					Save();
					r.PutInt("result", 1);
					break;
				case "SendPasswordMail":
				{
					string who = Str(p, "email");
					Account a = Find(who) ?? sStore.Users.Find(u => u.Email != "" && string.Equals(u.Email, who, StringComparison.OrdinalIgnoreCase));
					int result = a == null ? 4 : a.Email == "" ? 7 : 3;
					if (result == 3) Debug.Log("[game server] password mail for " + a.Name + " sent to " + a.Email);
					r.PutInt("result", result);
					break;
				}
				default:
					Debug.LogWarning("[game server] unknown extension command " + cmd);
					r.PutInt("result", -1);
					break;
			}
			return r;
		}
	}
}
