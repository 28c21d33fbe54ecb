// Stand-in for UnityEngine's art holders (engine absent): Texture, Texture2D, Font, Material, TextMesh, GUITexture, plus
// Caching and Gizmos. Nothing is drawn; the values are only kept so the game can read them back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
		}
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex" || m_Floats.ContainsKey(propertyName); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.gray;
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
