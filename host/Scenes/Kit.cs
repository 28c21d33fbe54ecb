// Tools for the scene builders: named objects, the 3-D menu's buttons and texts, and blank
// placeholder art for the inspector references that only carry art.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Kit
	{
		public const int UILayer = 5;
		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<bool> s_RootActive = new List<bool>();
		static int s_Slot;

		/// <summary>Starts a scene: its roots stay inactive until End, so Awake sees the inspector values set in between, as in a loaded scene.</summary>
		public static void Begin()
		{
			s_Roots.Clear();
			s_RootActive.Clear();
			s_Slot = 0;
		}

		public static void End()
		{
			for (int i = 0; i < s_Roots.Count; i++)
			{
				s_Roots[i].SetActive(s_RootActive[i]);
			}
			s_Roots.Clear();
			s_RootActive.Clear();
		}

		/// <summary>A named object under parent (a root when parent is null), at a local position.</summary>
		public static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			GameObject obj = new GameObject(name);
			if (parent == null)
			{
				obj.SetActive(false);
				s_Roots.Add(obj);
				s_RootActive.Add(active);
			}
			else
			{
				obj.transform.parent = parent;
				obj.transform.localPosition = Vector3.zero;
				obj.layer = parent.gameObject.layer;
				obj.SetActive(active);
			}
			return obj;
		}

		/// <summary>Finds or makes the object at a path of names below parent ("A/B/C").</summary>
		public static Transform Path(Transform parent, string path)
		{
			foreach (string name in path.Split('/'))
			{
				Transform child = parent.Find(name);
				parent = child != null ? child : Obj(name, parent).transform;
			}
			return parent;
		}

		public static T Add<T>(GameObject obj) where T : Component
		{
			return Blank(obj.AddComponent<T>());
		}

		/// <summary>Fills the component's empty art fields (textures, materials, fonts, clips, styles) with blank placeholders.</summary>
		public static T Blank<T>(T component) where T : Component
		{
			for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.GetValue(component) == null)
					{
						object blank = BlankOf(field.FieldType, field.Name);
						if (blank != null)
						{
							field.SetValue(component, blank);
						}
					}
				}
			}
			return component;
		}

		static object BlankOf(Type type, string name)
		{
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(4, 4) { name = name };
			if (type == typeof(Material)) return new Material() { name = name };
			if (type == typeof(Font)) return new Font { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (type == typeof(GUIStyle)) return new GUIStyle();
			return null;
		}

		/// <summary>A shown text: a TextMesh with its renderer.</summary>
		public static TextMesh Text(Transform parent, string name, string text = "")
		{
			GameObject obj = Obj(name, parent);
			Add<MeshRenderer>(obj).material = new Material();
			TextMesh mesh = obj.AddComponent<TextMesh>();
			mesh.text = text;
			mesh.font = new Font { name = name };
			return mesh;
		}

		/// <summary>A plain rendered object (a picture or panel) with a blank material.</summary>
		public static GameObject Quad(string name, Transform parent, bool active = true)
		{
			GameObject obj = Obj(name, parent, active);
			Add<MeshRenderer>(obj).material = new Material();
			return obj;
		}

		/// <summary>
		/// A 3-D menu button: tagged GUI_Button on the UI layer, a box the UI camera's ray hits in a
		/// place of its own on the screen, a Button with blank textures, and its label "Name".
		/// </summary>
		public static Button Button(Transform parent, string name, string label = null, bool active = true)
		{
			GameObject obj = Quad(name, parent, active);
			obj.tag = "GUI_Button";
			obj.layer = UILayer;
			Place(obj.transform);
			BoxCollider box = obj.AddComponent<BoxCollider>();
			box.size = new Vector3(1.2f, 1.2f, 0.2f);
			Button button = Add<Button>(obj);
			Text(obj.transform, "Name", label ?? name).gameObject.layer = UILayer;
			return button;
		}

		/// <summary>Each button gets its own cell of a grid in front of the UI camera, so no two overlap.</summary>
		public static void Place(Transform button)
		{
			int column = s_Slot % 20, row = s_Slot / 20;
			s_Slot++;
			button.position = new Vector3(-15.2f + column * 1.6f, 8.2f - row * 1.4f, 0);
		}

		/// <summary>The orthographic camera that shows the menu's UI layer.</summary>
		public static Camera UICamera(Transform parent, string name)
		{
			GameObject obj = Obj(name, parent);
			obj.transform.position = new Vector3(0, 0, -10);
			Camera camera = obj.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 10;
			camera.cullingMask = 1 << UILayer;
			return camera;
		}
	}
}
