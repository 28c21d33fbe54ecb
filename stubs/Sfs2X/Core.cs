// Stand-in for the SmartFox 2X client's Sfs2X.Core (library absent): events the client raises and their listener type.
using System.Collections;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public string Type { get; private set; }
		/// <summary>The event's arguments by name, e.g. "cmd" and "params" of an extension response; null for a missing name.</summary>
		public Hashtable Params { get; private set; }
		public BaseEvent(string type, Hashtable args) { Type = type; Params = args ?? new Hashtable(); }
	}

	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string LOGOUT = "logout";
		public const string EXTENSION_RESPONSE = "extensionResponse";
		public const string ROOM_JOIN = "roomJoin";
		public const string USER_EXIT_ROOM = "userExitRoom";
		public SFSEvent(string type, Hashtable args) : base(type, args) { }
	}
}
