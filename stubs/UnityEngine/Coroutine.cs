// Stand-in for UnityEngine's yield instructions (engine absent): Coroutine, WaitForSeconds (scaled time), AsyncOperation.
namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal Engine.Routine m_routine;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		public bool isDone => m_done;
		public float progress => m_done ? 1f : 0f;
	}
}
