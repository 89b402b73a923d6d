/*
 * Fetches a URL as text in a coroutine and raises TextDownloaded with the body on success.
 */
namespace Welrinor{
	using System.Collections;
	using UnityEngine;
	
	public class DownloadText : WelrinorSingleton<DownloadText>{

		public DownloadText(){
	
		}

		public delegate void TextDownloadedDelegate(string text);
		public event TextDownloadedDelegate TextDownloaded;

		public void Download(string url){
			if(string.IsNullOrEmpty(url)){
				WelrinorLog.Error("DownloadText. Download: url is empty");
				return;	
			}
			// Each call starts an independent coroutine, so concurrent downloads may complete in
			// any order.
			StartCoroutine(DownloadTextInternal(url));
		}
		IEnumerator DownloadTextInternal(string url){
			WelrinorLog.Dbg("Downloading text file  at: " + url);
			WWW www = new WWW(url);
			yield return www;
			WelrinorLog.Dbg("Text downloaded at: " + url);
			// Errors are dropped without logging, and a download that finishes with no subscribers
			// is discarded.
			if(TextDownloaded != null && string.IsNullOrEmpty(www.error)){
				TextDownloaded(www.text); 
			}
			www.Dispose();
		}
	}
}
