// Stand-in for UnityEngine.Debug (engine absent): log lines go to Engine.Log; drawing and Break do nothing.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Engine.Log?.Invoke(message == null ? "Null" : message.ToString());
		public static void LogWarning(object message) => Log("Warning: " + message);
		public static void LogError(object message) => Log("Error: " + message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		public static void Break() { }
		public static void DebugBreak() { }
	}
}
