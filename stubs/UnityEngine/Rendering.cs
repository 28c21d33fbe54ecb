// Stand-in for UnityEngine's renderers and particle emitter (engine absent): plain holders of material and enabled;
// the mesh is taken as a unit cube through the transform, and isVisible means that box is inside some enabled
// camera's view (on a layer the camera draws).
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Renderer : Component
	{
		// The material made for this renderer is kept outside its fields, so that a copy by Instantiate makes its own.
		static readonly ConditionalWeakTable<Renderer, Material> s_Own = new ConditionalWeakTable<Renderer, Material>();
		public bool enabled = true;
		Material m_Shared;

		public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; s_Own.Remove(this); } }
		/// <summary>The renderer's own material: a copy of the shared one (a blank one when none was given) made on first use.</summary>
		public Material material
		{
			get
			{
				Material m;
				if (!s_Own.TryGetValue(this, out m)) { m = m_Shared != null ? new Material(m_Shared) : new Material(); m_Shared = m; s_Own.AddOrUpdate(this, m); }
				return m;
			}
			set { m_Shared = value; s_Own.AddOrUpdate(this, value); }
		}
		public Material[] materials { get { return new[] { material }; } set { material = value != null && value.Length > 0 ? value[0] : null; } }

		public Bounds bounds
		{
			get
			{
				Vector3 min = Vector3.zero, max = Vector3.zero;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f));
					if (i == 0) { min = p; max = p; }
					min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
					max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
				}
				Bounds b = new Bounds();
				b.SetMinMax(min, max);
				return b;
			}
		}

		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				Bounds b = bounds;
				foreach (Camera c in Camera.allCameras)
					if ((c.cullingMask & (1 << gameObject.layer)) != 0 && c.Sees(b.min, b.max)) return true;
				return false;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
