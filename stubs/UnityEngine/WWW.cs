// Stand-in for Unity's UnityEngine.WWW (engine stand-in): a real GET for http(s), a file read for file://, done in
// the background; error is set when it fails. Images are not decoded. A coroutine yielding it waits for the
// request to end (the frame loop blocks on it), so runs do not depend on timing.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool done;
		byte[] data = new byte[0];
		readonly Task task;

		public WWW(string url)
		{
			task = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
						data = File.ReadAllBytes(new Uri(url).LocalPath);
					else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
						data = await client.GetByteArrayAsync(url);
					else
						throw new ArgumentException("unsupported URL");
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		internal bool WaitDone()
		{
			task.Wait();
			return true;
		}
		public string error { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}
