// Stand-in for the SimpleJSON library (JSON, JSONNode, JSONArray), handing on to Newtonsoft.Json.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public static class JSON
	{
		// Null when the text is not JSON.
		public static JSONNode Parse(string text)
		{
			try
			{
				JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None };
				return JSONNode.Wrap(JToken.ReadFrom(reader));
			}
			catch (Exception)
			{
				return null;
			}
		}
	}

	// A missing member or a JSON null is a node that compares equal to null, as in SimpleJSON.
	public class JSONNode
	{
		protected readonly JToken token;

		protected JSONNode(JToken token) { this.token = token; }

		internal static JSONNode Wrap(JToken token)
		{
			return token is JArray ? new JSONArray((JArray)token) : new JSONNode(token);
		}

		bool IsNull { get { return token == null || token.Type == JTokenType.Null; } }

		/// <summary>
		/// The nodes here are read-only. The library's indexers also set values, and it can build
		/// nodes, which this stub cannot do.
		/// </summary>
		public JSONNode this[string key] { get { return Wrap(token is JObject ? token[key] : null); } }

		public JSONNode this[int index]
		{
			get { return Wrap(token is JArray && index >= 0 && index < Count ? token[index] : null); }
		}

		public int Count { get { return token is JContainer ? ((JContainer)token).Count : 0; } }

		public string Value
		{
			get { return IsNull ? null : token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None); }
		}

		public int AsInt { get { int v; return int.TryParse(Value, out v) ? v : 0; } }

		public bool AsBool { get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); } }

		public JSONArray AsArray { get { return this as JSONArray; } }

		public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null)
				return ReferenceEquals(a, null) || a.IsNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		public override bool Equals(object obj) { return this == obj; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return IsNull ? "null" : token.ToString(Formatting.None); }
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JArray array) : base(array) { }
	}
}
