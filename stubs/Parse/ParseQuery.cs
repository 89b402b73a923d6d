// Stand-in for the Parse SDK's ParseQuery<T>: answered from the objects saved in the local server file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		Func<JObject, bool> filter = r => true;
		List<KeyValuePair<string, bool>> order = new List<KeyValuePair<string, bool>>();
		List<string> includes = new List<string>();
		int skip, limit = 100;

		public ParseQuery() : this(ParseObject.ClassNameOf(typeof(T))) { }
		public ParseQuery(string className) { this.className = className; }

		ParseQuery<T> With(Action<ParseQuery<T>> change)
		{
			var q = (ParseQuery<T>)MemberwiseClone();
			q.order = new List<KeyValuePair<string, bool>>(order);
			q.includes = new List<string>(includes);
			change(q);
			return q;
		}

		ParseQuery<T> Where(Func<JObject, bool> test)
		{
			var f = filter;
			return With(q => q.filter = r => f(r) && test(r));
		}

		/// <summary>
		/// The whole stored value is compared with each given value, so an array field matches only
		/// an equal array. The server's containedIn also matches an array when any of its elements
		/// is in the list.
		/// </summary>
		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			var vs = values.Select(v => ParseObject.Encode(v)).ToList();
			return Where(r => vs.Any(v => JToken.DeepEquals(r[key], v)));
		}

		public ParseQuery<T> WhereGreaterThan(string key, object value)
		{
			var v = ParseObject.Encode(value);
			return Where(r => r[key] != null && r[key].Type != JTokenType.Null && Compare(r[key], v) > 0);
		}

		public ParseQuery<T> Or(IEnumerable<ParseQuery<T>> queries)
		{
			var all = new[] { this }.Concat(queries).Select(q => q.filter).ToList();
			return With(q => q.filter = r => all.Any(f => f(r)));
		}

		public ParseQuery<T> Include(string path) { return With(q => q.includes.Add(path)); }
		public ParseQuery<T> OrderByDescending(string key) { return With(q => { q.order.Clear(); q.order.Add(new KeyValuePair<string, bool>(key, true)); }); }
		public ParseQuery<T> ThenByDescending(string key) { return With(q => q.order.Add(new KeyValuePair<string, bool>(key, true))); }
		public ParseQuery<T> Skip(int count) { return With(q => q.skip = count); }
		public ParseQuery<T> Limit(int count) { return With(q => q.limit = count); }

		public Task<IEnumerable<T>> FindAsync() { return ParseObject.Run(() => (IEnumerable<T>)Find(ParseLocalServer.Load())); }

		public Task<T> GetAsync(string objectId)
		{
			return ParseObject.Run(() =>
			{
				var s = ParseLocalServer.Load();
				var rec = ParseLocalServer.Class(s, className)[objectId] as JObject;
				if (rec == null || !filter(rec)) throw new ParseException("Object not found.");
				var r = new List<T> { (T)ParseObject.Load(className, objectId, rec) };
				Follow(r, s);
				return r[0];
			});
		}

		List<T> Find(JObject s)
		{
			var rows = ParseLocalServer.Class(s, className).Properties().Where(p => filter((JObject)p.Value));
			if (order.Count > 0) rows = rows.OrderBy(p => (JObject)p.Value, Comparer<JObject>.Create(CompareRows));
			var r = rows.Skip(skip).Take(limit).Select(p => (T)ParseObject.Load(className, p.Name, (JObject)p.Value)).ToList();
			Follow(r, s);
			return r;
		}

		int CompareRows(JObject a, JObject b)
		{
			foreach (var o in order)
			{
				int c = Compare(a[o.Key], b[o.Key]);
				if (c != 0) return o.Value ? -c : c;
			}
			return 0;
		}

		// Numbers by value, missing first, anything else (ISO dates too) by its text.
		static int Compare(JToken a, JToken b)
		{
			bool na = a == null || a.Type == JTokenType.Null, nb = b == null || b.Type == JTokenType.Null;
			if (na || nb) return na == nb ? 0 : na ? -1 : 1;
			if (IsNumber(a) && IsNumber(b)) return ((double)a).CompareTo((double)b);
			return string.CompareOrdinal(a.ToString(), b.ToString());
		}

		static bool IsNumber(JToken t) { return t.Type == JTokenType.Integer || t.Type == JTokenType.Float; }

		// Include: pointers on the path get the saved fields of the object they point to.
		void Follow(IEnumerable<ParseObject> found, JObject s)
		{
			foreach (var path in includes)
			{
				IEnumerable<ParseObject> level = found;
				foreach (var key in path.Split('.'))
				{
					var next = new List<ParseObject>();
					foreach (var o in level)
					{
						object v;
						// Only a field that holds a single pointer is followed. The server's
						// include also fetches pointers inside arrays.
						var p = o.data.TryGetValue(key, out v) ? v as ParseObject : null;
						if (p == null) continue;
						var rec = p.IsDataAvailable ? null : ParseLocalServer.Class(s, p.ClassName)[p.ObjectId] as JObject;
						if (rec != null) p.Fill(rec);
						next.Add(p);
					}
					level = next;
				}
			}
		}
	}
}
