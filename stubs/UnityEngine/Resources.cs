// Stand-in for UnityEngine.Resources (engine absent): Load returns what Engine.RegisterResource made for the path,
// made once and kept out of the scene as a prefab; an unregistered path gives null and a log line.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!Engine.s_resourceCache.TryGetValue(path, out var o))
			{
				if (!Engine.s_resources.TryGetValue(path, out var make)) { Debug.LogWarning("Resources.Load: nothing registered at '" + path + "'"); return null; }
				Engine.s_assetDepth++;
				try { o = make(); } finally { Engine.s_assetDepth--; }
				Engine.s_resourceCache[path] = o;
			}
			if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_done = true };
	}
}
