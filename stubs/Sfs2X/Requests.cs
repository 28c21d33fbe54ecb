// Stand-in for the SmartFox 2X client's Sfs2X.Requests (library absent): the requests SmartFox.Send hands to the
// in-process game server (GameServer.cs).
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest { }

	public class LoginRequest : IRequest
	{
		internal readonly string UserName, Password; // one zone: the name is not kept
		public LoginRequest(string userName, string password, string zoneName) { UserName = userName; Password = password; }
	}

	public class LogoutRequest : IRequest { }

	public class ExtensionRequest : IRequest
	{
		internal readonly string Command;
		internal readonly ISFSObject Params;
		public ExtensionRequest(string extCmd, ISFSObject parameters) { Command = extCmd; Params = parameters ?? SFSObject.NewInstance(); }
	}

	public class JoinRoomRequest : IRequest
	{
		internal readonly string Name;
		public JoinRoomRequest(string name) { Name = name; }
	}

	public class LeaveRoomRequest : IRequest { }
}
