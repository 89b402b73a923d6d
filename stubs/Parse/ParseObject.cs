// Stand-in for the Parse SDK's ParseObject: fields kept in memory, saved to and fetched from the local server file (ParseLocalServer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ParseClassNameAttribute : Attribute
	{
		public ParseClassNameAttribute(string className) { ClassName = className; }
		public string ClassName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class ParseFieldNameAttribute : Attribute
	{
		public ParseFieldNameAttribute(string fieldName) { FieldName = fieldName; }
		public string FieldName { get; private set; }
	}

	public class ParseException : Exception
	{
		public ParseException(string message) : base(message) { }
	}

	public class ParseObject
	{
		internal static Dictionary<string, Type> types;
		internal Dictionary<string, object> data = new Dictionary<string, object>();
		internal HashSet<string> changed = new HashSet<string>();
		ParseACL acl;

		public ParseObject() { ClassName = ClassNameOf(GetType()); }
		public ParseObject(string className) { ClassName = className; }

		public string ClassName { get; private set; }
		public string ObjectId { get; internal set; }
		public DateTime? CreatedAt { get; internal set; }
		public DateTime? UpdatedAt { get; internal set; }
		public bool IsDataAvailable { get; internal set; } = true;
		public ParseACL ACL { get { return acl; } set { acl = value; changed.Add("ACL"); } }

		public object this[string key]
		{
			get { return data[key]; }
			set { data[key] = value; changed.Add(key); }
		}

		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		public void Add(string key, object value) { this[key] = value; }

		public T Get<T>(string key)
		{
			if (!data.ContainsKey(key)) throw new KeyNotFoundException(key);
			return Value<T>(key);
		}

		protected T GetProperty<T>([CallerMemberName] string propertyName = null) { return Value<T>(FieldName(propertyName)); }
		protected void SetProperty<T>(T value, [CallerMemberName] string propertyName = null) { this[FieldName(propertyName)] = value; }

		string FieldName(string property)
		{
			var a = GetType().GetProperty(property)?.GetCustomAttribute<ParseFieldNameAttribute>();
			return a != null ? a.FieldName : property;
		}

		// Stored JSON values become T; the converted value is kept so lists keep their identity.
		T Value<T>(string key)
		{
			object v;
			if (!data.TryGetValue(key, out v) || v == null) return default(T);
			if (v is T) return (T)v;
			T t = Encode(v).ToObject<T>();
			data[key] = t;
			return t;
		}

		/// <summary>
		/// Both list edits change the local copy, and the whole list is saved. The SDK instead
		/// sends AddUnique or Remove operations, which the server applies to its own list.
		/// </summary>
		public void AddUniqueToList(string key, object value) { EditList(key, l => { if (!l.Any(x => Same(x, value))) l.Add(value); }); }
		public void RemoveAllFromList<T>(string key, IEnumerable<T> values) { EditList(key, l => l.RemoveAll(x => values.Any(v => Same(x, v)))); }

		static bool Same(object a, object b) { return JToken.DeepEquals(Encode(a), Encode(b)); }

		void EditList(string key, Action<List<object>> edit)
		{
			object v;
			var l = data.TryGetValue(key, out v) && v is IEnumerable && !(v is string) ? ((IEnumerable)v).Cast<object>().ToList() : new List<object>();
			edit(l);
			this[key] = l;
		}

		public Task SaveAsync() { return Run(() => Save(new[] { this })); }
		public static Task SaveAllAsync<T>(IEnumerable<T> objects) where T : ParseObject { return Run(() => Save(objects)); }

		public static ParseQuery<ParseObject> GetQuery(string className) { return new ParseQuery<ParseObject>(className); }

		public static void RegisterSubclass<T>() where T : ParseObject, new()
		{
			TypeOf(null);
			types[ClassNameOf(typeof(T))] = typeof(T);
		}

		internal static string ClassNameOf(Type t) { return t.GetCustomAttribute<ParseClassNameAttribute>()?.ClassName; }

		// The SDK's own classes are known; the game's subclasses once registered with RegisterSubclass.
		static Type TypeOf(string className)
		{
			if (types == null)
				types = typeof(ParseObject).Assembly.GetTypes().Where(t => t.Namespace == "Parse" && ClassNameOf(t) != null).ToDictionary(ClassNameOf);
			Type r;
			return className != null && types.TryGetValue(className, out r) ? r : null;
		}

		internal static ParseObject Create(string className)
		{
			var t = TypeOf(className);
			var o = t != null ? (ParseObject)Activator.CreateInstance(t) : new ParseObject();
			o.ClassName = className;
			return o;
		}

		internal static ParseObject Load(string className, string id, JObject rec)
		{
			var o = Create(className);
			o.ObjectId = id;
			o.Fill(rec);
			return o;
		}

		internal void Fill(JObject rec)
		{
			data.Clear();
			changed.Clear();
			acl = null;
			foreach (var p in rec.Properties())
			{
				if (p.Name == "createdAt") CreatedAt = Date(p.Value);
				else if (p.Name == "updatedAt") UpdatedAt = Date(p.Value);
				else if (p.Name == "ACL") acl = ParseACL.Decode(p.Value as JObject);
				else data[p.Name] = Decode(p.Value);
			}
			IsDataAvailable = true;
		}

		static object Decode(JToken t)
		{
			var o = t as JObject;
			if (o != null && (string)o["__type"] == "Pointer")
			{
				var p = Create((string)o["className"]);
				p.ObjectId = (string)o["objectId"];
				p.IsDataAvailable = false;
				return p;
			}
			if (o != null) return o.Properties().ToDictionary(x => x.Name, x => Decode(x.Value));
			if (t is JArray) return t.Select(Decode).ToList();
			return ((JValue)t).Value;
		}

		internal static JToken Encode(object v)
		{
			if (v == null) return JValue.CreateNull();
			var p = v as ParseObject;
			if (p != null) return new JObject { ["__type"] = "Pointer", ["className"] = p.ClassName, ["objectId"] = p.ObjectId };
			// Dates are saved as bare ISO text and read back as strings, and byte arrays are saved
			// as plain base64 text. The SDK writes typed Date and Bytes objects and gives back
			// DateTime and byte[].
			if (v is DateTime) return Iso((DateTime)v);
			if (v is Enum || v is string) return v.ToString();
			var d = v as IDictionary;
			if (d != null) return new JObject(d.Keys.Cast<object>().Select(k => new JProperty(k.ToString(), Encode(d[k]))));
			if (v is IEnumerable && !(v is byte[])) return new JArray(((IEnumerable)v).Cast<object>().Select(Encode));
			return JToken.FromObject(v);
		}

		internal static string Iso(DateTime d) { return d.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture); }
		static DateTime Date(JToken t) { return DateTime.Parse((string)t, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal); }

		// Saves the objects and every new or changed object they point to; writes only changed fields.
		internal static void Save(IEnumerable<ParseObject> roots, Action<JObject> alsoDo = null)
		{
			var all = new List<ParseObject>();
			foreach (var r in roots) Collect(r, all);
			var s = ParseLocalServer.Load();
			var now = DateTime.UtcNow;
			var fresh = all.Where(o => o.ObjectId == null).ToList();
			foreach (var o in fresh) o.ObjectId = Guid.NewGuid().ToString("N").Substring(0, 10);
			foreach (var o in all.Where(o => fresh.Contains(o) || o.changed.Count > 0))
			{
				var cls = ParseLocalServer.Class(s, o.ClassName);
				var rec = cls[o.ObjectId] as JObject ?? new JObject { ["createdAt"] = Iso(now) };
				foreach (var k in o.changed) rec[k] = k == "ACL" ? o.acl?.Encode() : Encode(o.data[k]);
				rec["updatedAt"] = Iso(now);
				cls[o.ObjectId] = rec;
				o.CreatedAt = Date(rec["createdAt"]);
				o.UpdatedAt = Date(rec["updatedAt"]);
				o.changed.Clear();
			}
			if (alsoDo != null) alsoDo(s);
			ParseLocalServer.Write(s);
		}

		static void Collect(object v, List<ParseObject> all)
		{
			var p = v as ParseObject;
			if (p != null)
			{
				if (all.Contains(p) || !p.IsDataAvailable && p.changed.Count == 0) return;
				all.Add(p);
				foreach (var x in p.data.Values) Collect(x, all);
			}
			else if (v is IDictionary) foreach (var x in ((IDictionary)v).Values) Collect(x, all);
			else if (v is IEnumerable && !(v is string)) foreach (var x in (IEnumerable)v) Collect(x, all);
		}

		/// <summary>
		/// The work runs at once on the caller's thread, and the task is already complete when it
		/// is returned. An exception is placed in the task instead of being thrown. The SDK's tasks
		/// finish later, after a network call.
		/// </summary>
		internal static Task Run(Action f)
		{
			try { f(); return Task.CompletedTask; }
			catch (Exception e) { return Task.FromException(e); }
		}

		internal static Task<T> Run<T>(Func<T> f)
		{
			try { return Task.FromResult(f()); }
			catch (Exception e) { return Task.FromException<T>(e); }
		}
	}

	public static class ParseExtensions
	{
		public static Task<T> FetchAsync<T>(this T obj) where T : ParseObject
		{
			return ParseObject.Run(() =>
			{
				var rec = obj.ObjectId == null ? null : ParseLocalServer.Class(ParseLocalServer.Load(), obj.ClassName)[obj.ObjectId] as JObject;
				if (rec == null) throw new ParseException("Object not found.");
				obj.Fill(rec);
				return obj;
			});
		}
	}
}
