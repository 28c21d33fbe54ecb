// Stand-in for UnityEngine's Camera (engine absent): real perspective and orthographic projection between world,
// viewport and screen (Screen's fixed size; screen y goes up from the bottom); Camera.main is the enabled camera
// tagged "MainCamera".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> s_Live = new List<Camera>();
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public int cullingMask = -1;
		/// <summary>Normalized viewport rectangle on the screen.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);

		public Camera() { s_Live.Add(this); }

		/// <summary>Enabled cameras on active objects, lowest depth first.</summary>
		public static Camera[] allCameras
		{
			get
			{
				s_Live.RemoveAll(c => c == null);
				List<Camera> l = s_Live.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
				l.Sort((a, b) => a.depth.CompareTo(b.depth));
				return l.ToArray();
			}
		}
		public static Camera main
		{
			get { foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c; return null; }
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0 ? r.width / r.height : 1f; } }

		/// <summary>Half the view's width and height at distance z along the forward axis.</summary>
		void Half(float z, out float hx, out float hy)
		{
			hy = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			hx = hy * aspect;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hx, hy;
			Half(l.z, out hx, out hy);
			return new Vector3(0.5f + 0.5f * l.x / hx, 0.5f + 0.5f * l.y / hy, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hx, hy;
			Half(v.z, out hx, out hy);
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2f * hx, (v.y - 0.5f) * 2f * hy, v.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		/// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		/// <summary>From the near plane, through the point (straight ahead for an orthographic camera).</summary>
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.rotation * Vector3.forward : o - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }

		/// <summary>Whether any part of a world box is inside the view frustum (a box wholly outside one plane is not).</summary>
		internal bool Sees(Vector3 min, Vector3 max)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3[] l = new Vector3[8];
			for (int i = 0; i < 8; i++)
				l[i] = inv * (new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z) - transform.position);
			float ty = orthographic ? 0 : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), tx = ty * aspect;
			float oy = orthographic ? orthographicSize : 0, ox = oy * aspect;
			for (int plane = 0; plane < 6; plane++)
			{
				bool allOut = true;
				foreach (Vector3 p in l)
				{
					float v;
					switch (plane)
					{
					case 0: v = nearClipPlane - p.z; break;
					case 1: v = p.z - farClipPlane; break;
					case 2: v = p.x - p.z * tx - ox; break;
					case 3: v = -p.x - p.z * tx - ox; break;
					case 4: v = p.y - p.z * ty - oy; break;
					default: v = -p.y - p.z * ty - oy; break;
					}
					if (v <= 0) { allOut = false; break; }
				}
				if (allOut) return false;
			}
			return true;
		}
	}
}
