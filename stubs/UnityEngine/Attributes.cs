// Stand-in for UnityEngine's small types (engine absent): inspector attributes, enums, ScriptableObject, TextAsset,
// UnityEngine.Events.UnityAction, and the UnityEngine.SceneManagement namespace.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		public TextAsset(string text = "") { this.text = text; }
		public string text { get; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	// Only named by a `using` in the scripts; this keeps the namespace present in the compiled stand-in.
	internal static class SceneNamespace { }
}
