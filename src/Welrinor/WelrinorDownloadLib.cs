/*
 * Wraps WWW downloads and screenshot capture as coroutines run on a caller-supplied MonoBehaviour,
 * so their lifetime follows that component. The image overloads write the result into a Texture2D,
 * GUITexture or SpriteRenderer. Text results go to the optional IDownload receiver.
 */
namespace Welrinor{
	using System.Collections;
	using UnityEngine;
	
	public class WelrinorDownloadLib {
		MonoBehaviour monoCaller;
		IDownload downloadCaller;
		/// <summary>
		/// downloadCaller is only used by DownloadTextAsync; without it, downloaded text is logged
		/// as unhandled and dropped.
		/// </summary>
		public WelrinorDownloadLib(MonoBehaviour monoCaller, IDownload downloadCaller = null){
			this.monoCaller = monoCaller;
			this.downloadCaller = downloadCaller;
		}
		
		public void DownloadImageAsync(string url, SpriteRenderer sr){
			monoCaller.StartCoroutine(DownloadImageInternal(url,sr));
		}
		public void DownloadImageAsync(string url, Texture2D t){
			monoCaller.StartCoroutine(DownloadImageInternal(url,t));
		}
		public void DownloadImageAsync(string url, GUITexture t){
			monoCaller.StartCoroutine(DownloadImageInternal(url,t));
		}
		public void CaptureScreenshot(string fileName){
			monoCaller.StartCoroutine(CaptureScreenshotInternal(fileName));	
		}
		public void DownloadTextAsync(string url){
			monoCaller.StartCoroutine(DownloadTextInternal(url));
		}
		IEnumerator DownloadTextInternal(string url){
			WWW www = new WWW(url);
			yield return www;
			// On error, neither the receiver nor the log is reached.
			if(!string.IsNullOrEmpty(www.error)){
				yield break;
			}
			if(downloadCaller != null){
				downloadCaller.TextDownloaded(www.text);
			}else{
				Debug.Log("Download Text is called without downloadCaller");
			}
		}
		IEnumerator CaptureScreenshotInternal(string fileName){
			Application.CaptureScreenshot(fileName);
			// The coroutine only waits until the end of one frame after requesting the screenshot.
			yield return new WaitForEndOfFrame();
		}
		IEnumerator DownloadImageInternal(string url, Texture2D t){
			WWW www = new WWW(url);
			yield return www;
			if(string.IsNullOrEmpty(www.error)){
				// LoadImageIntoTexture fills the given texture in place, so the caller's reference
				// sees the image; a failed request leaves it unchanged.
				www.LoadImageIntoTexture(t);
			}
		}
		IEnumerator DownloadImageInternal(string url, GUITexture t){
			WWW www = new WWW(url);
			yield return www;
			if(string.IsNullOrEmpty(www.error)){
				t.texture = www.texture;
			}
		}
		IEnumerator DownloadImageInternal(string url, SpriteRenderer sr){
			WWW www = new WWW(url);
			yield return www;
			if(string.IsNullOrEmpty(www.error)){
				sr.sprite = www.texture.spriteFromTexture2d();
			}
		}
		
	}
}
