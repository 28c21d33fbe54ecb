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
