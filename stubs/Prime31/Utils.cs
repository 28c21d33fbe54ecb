// Stand-in for Prime31's utility helpers (outside code, absent here): logObject prints a result object
// (dictionaries, lists, values) through Debug.Log.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(Describe(obj));
		}

		internal static string Describe(object obj)
		{
			StringBuilder text = new StringBuilder();
			P31.Utils.ObjectText.Append(text, obj);
			return text.ToString();
		}
	}
}

namespace P31.Utils
{
	public static class ObjectText
	{
		public static void Append(StringBuilder text, object obj)
		{
			if (obj is IDictionary)
			{
				text.Append('{');
				string sep = string.Empty;
				foreach (DictionaryEntry entry in (IDictionary)obj)
				{
					text.Append(sep).Append(entry.Key).Append(": ");
					Append(text, entry.Value);
					sep = ", ";
				}
				text.Append('}');
			}
			else if (obj is IList)
			{
				text.Append('[');
				string sep = string.Empty;
				foreach (object item in (IList)obj)
				{
					text.Append(sep);
					Append(text, item);
					sep = ", ";
				}
				text.Append(']');
			}
			else
				text.Append(obj == null ? "null" : obj.ToString());
		}
	}
}
