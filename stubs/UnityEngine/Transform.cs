// Stand-in for UnityEngine.Transform (engine absent): parent/children hierarchy with local and world position,
// rotation and scale, Find by name or path, directions, Translate / Rotate / LookAt.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = new Quaternion(0, 0, 0, 1);
		internal Vector3 m_localScale = new Vector3(1, 1, 1);

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 position
		{
			get { return m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent is null ? m_localRotation : Mul(m_parent.rotation, m_localRotation); }
			set { m_localRotation = m_parent is null ? value : Mul(Inv(m_parent.rotation), value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward
		{
			get { return Rot(rotation, new Vector3(0, 0, 1)); }
			set { rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 up => Rot(rotation, new Vector3(0, 1, 0));
		public Vector3 right => Rot(rotation, new Vector3(1, 0, 0));

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(value, m_parent)) return;
				bool was = gameObject.activeInHierarchy;
				Vector3 p = position, s = Lossy(); Quaternion r = rotation;
				m_parent?.m_children.Remove(this);
				m_parent = value;
				value?.m_children.Add(this);
				position = p; rotation = r;
				Vector3 ps = value is null ? new Vector3(1, 1, 1) : value.Lossy();
				m_localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
			}
		}

		public Transform root { get { var t = this; while (!(t.m_parent is null)) t = t.m_parent; return t; } }
		public int childCount => m_children.Count;
		public Transform GetChild(int index) => m_children[index];
		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

		public Transform FindChild(string name) => Find(name);
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.m_children) if (c.gameObject.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + (relativeTo == Space.World ? translation : TransformDirection(translation));
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => m_localRotation = Mul(m_localRotation, Quaternion.Euler(xAngle, yAngle, zAngle));

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.x != 0 || d.y != 0 || d.z != 0) rotation = Quaternion.LookRotation(d);
		}

		public Vector3 TransformDirection(Vector3 direction) => Rot(rotation, direction);

		/// <summary>
		/// TransformPoint and InverseTransformPoint are internal here, so game scripts cannot call
		/// them, whereas in Unity both are public members of Transform.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			for (var t = this; !(t is null); t = t.m_parent)
				p = Rot(t.m_localRotation, new Vector3(p.x * t.m_localScale.x, p.y * t.m_localScale.y, p.z * t.m_localScale.z)) + t.m_localPosition;
			return p;
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(m_parent is null)) p = m_parent.InverseTransformPoint(p);
			p = Rot(Inv(m_localRotation), p - m_localPosition);
			return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
		}

		Vector3 Lossy()
		{
			var s = m_localScale;
			for (var t = m_parent; !(t is null); t = t.m_parent) s = new Vector3(s.x * t.m_localScale.x, s.y * t.m_localScale.y, s.z * t.m_localScale.z);
			return s;
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		static Quaternion Mul(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		static Quaternion Inv(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		static Vector3 Rot(Quaternion q, Vector3 v)
		{
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + (q.y * tz - q.z * ty), v.y + q.w * ty + (q.z * tx - q.x * tz), v.z + q.w * tz + (q.x * ty - q.y * tx));
		}
	}
}
