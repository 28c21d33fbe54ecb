// Stand-in for the SmartFox 2X client's Sfs2X.Entities (library absent): the logged-in user and the joined room.
namespace Sfs2X.Entities
{
	public class User
	{
		public string Name { get; private set; }
		public bool IsItMe { get; private set; }
		public User(string name, bool isItMe) { Name = name; IsItMe = isItMe; }
	}

	public class Room
	{
		public string Name { get; private set; }
		public Room(string name) { Name = name; }
	}
}
