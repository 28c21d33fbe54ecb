// Stand-in for UnityEngine.JsonUtility (engine absent): FromJson fills the fields Unity would serialize (public or
// [SerializeField], not [NonSerialized]) of a [Serializable] type; lists, arrays and nested objects included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			// A top-level array, list or primitive is read here, whereas Unity throws unless the
			// JSON represents an object.
			using (var doc = JsonDocument.Parse(json)) return (T)Read(doc.RootElement, typeof(T));
		}

		static object Read(JsonElement e, Type t)
		{
			if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (var x in e.EnumerateArray()) l.Add(Read(x, et));
				if (!t.IsArray) return l;
				var a = Array.CreateInstance(et, l.Count); l.CopyTo(a, 0); return a;
			}
			var o = Activator.CreateInstance(t, true);
			for (var k = t; k != null && k != typeof(object); k = k.BaseType)
				foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
						&& e.TryGetProperty(f.Name, out var v))
						f.SetValue(o, Read(v, f.FieldType));
			return o;
		}
	}
}
