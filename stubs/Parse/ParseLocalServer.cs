// Stand-in for the Parse server (stand-in only): users, passwords and objects by class in a store file that PARSE_STANDIN names
// (several devices share one server; else parse-server.json under persistentDataPath); a new store starts from ParseServer.json (embedded).
// The signed-in user stays on the device, in parse-session.txt under persistentDataPath.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Parse
{
	public static class ParseLocalServer
	{
		public static string FilePath
		{
			get
			{
				var store = Environment.GetEnvironmentVariable("PARSE_STANDIN");
				return string.IsNullOrEmpty(store) ? Path.Combine(Application.persistentDataPath, "parse-server.json") : Path.GetFullPath(store);
			}
		}

		static string SessionPath { get { return Path.Combine(Application.persistentDataPath, "parse-session.txt"); } }

		// The signed-in user's id, or null.
		internal static string Session
		{
			get { return File.Exists(SessionPath) ? File.ReadAllText(SessionPath) : null; }
			set
			{
				if (value == null) { if (File.Exists(SessionPath)) File.Delete(SessionPath); }
				else
				{
					Directory.CreateDirectory(Application.persistentDataPath);
					File.WriteAllText(SessionPath, value);
				}
			}
		}

		// Forgets the in-memory current user and the registered subclasses, as a restart would; the next CurrentUser reads the session.
		public static void Reset()
		{
			ParseUser.Forget();
			ParseObject.types = null;
		}

		internal static JObject Load()
		{
			JObject s;
			using (var r = new JsonTextReader(new StringReader(File.Exists(FilePath) ? File.ReadAllText(FilePath) : Resource("ParseServer.json"))) { DateParseHandling = DateParseHandling.None })
				s = JObject.Load(r);
			if (s["passwords"] == null) s["passwords"] = new JObject();
			if (s["classes"] == null) s["classes"] = new JObject();
			return s;
		}

		internal static string Resource(string file)
		{
			var asm = typeof(ParseLocalServer).Assembly;
			var name = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(file));
			if (name == null) throw new ParseException(file + " not found.");
			using (var r = new StreamReader(asm.GetManifestResourceStream(name)))
				return r.ReadToEnd();
		}

		internal static void Write(JObject s)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, s.ToString());
		}

		internal static JObject Class(JObject s, string className)
		{
			var c = s["classes"][className] as JObject;
			if (c == null) s["classes"][className] = c = new JObject();
			return c;
		}
	}
}
