// Stand-in for the game's IVersionDataCallback (its source is absent), written from its callers: VersionChecker and VersionTest.
namespace Privador
{
	/// <summary>
	/// Receives the version data VersionChecker downloaded and parsed.
	/// </summary>
	public interface IVersionDataCallback
	{
		void OnVersionDataRecieved<T>(T item);
	}
}
