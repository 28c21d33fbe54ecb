// Stand-in for UnityEngine.Time (engine absent): one fixed step per frame (Engine.FrameTime) times timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_time, s_real, s_sinceLoad;
		internal static float s_dt;
		public static float deltaTime => s_dt;
		public static float time => (float)s_time;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)s_real;
		public static float timeSinceLevelLoad => (float)s_sinceLoad;
	}
}
