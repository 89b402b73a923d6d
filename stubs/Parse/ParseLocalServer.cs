// Stand-in for the Parse server (stand-in only): users, passwords, objects by class and the session, in parse-server.json under persistentDataPath.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Parse
{
	public static class ParseLocalServer
	{
		public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "parse-server.json"); } }

		// Forgets the in-memory current user and the registered subclasses, as a restart would; the next CurrentUser reads the file.
		public static void Reset()
		{
			ParseUser.SetCurrent(null, null);
			ParseObject.types = null;
		}

		internal static JObject Load()
		{
			JObject s = null;
			if (File.Exists(FilePath))
				using (var r = new JsonTextReader(new StringReader(File.ReadAllText(FilePath))) { DateParseHandling = DateParseHandling.None })
					s = JObject.Load(r);
			s = s ?? new JObject();
			if (s["passwords"] == null) s["passwords"] = new JObject();
			if (s["classes"] == null) s["classes"] = new JObject();
			return s;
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
