/*
 * Loads images by URL through a disk cache in the app's persistent data folder, with one JPG file
 * per escaped URL. Download tries the cached file first. When that file is missing, unreadable or
 * too small, it starts a coroutine that fetches the image over the network, saves valid results
 * and then calls back. Start schedules a cleanup five seconds later that deletes cached files
 * older than four days, running at most once every four hours.
 */
namespace Welrinor{
	using System;
	using System.IO;
	using System.Collections;
	using UnityEngine;
	
	public class DownloadImage : WelrinorSingleton<DownloadImage>{
		private const string FOLDER_NAME = "Images";
		/// <summary>
		/// Width and height must both exceed this, so a 10x500 image counts as invalid and is
		/// neither served from nor written to the cache.
		/// </summary>
		private const int MIN_SIZE = 10;
		
		private const int CLEAN_DAYS = 4;
		private const int CLEAN_SCHEDULE_HOURS = 4;
		private const string CLEAN_TIME_KEY = "CleanupTime";
		
		public DownloadImage(){
	
		}
		
		string GetPersistentFilePath(string url){
			var folderPath = Application.persistentDataPath + "/" + FOLDER_NAME;
			if(!Directory.Exists(folderPath)){
				Directory.CreateDirectory(folderPath);	
			}
			// Escaping the URL turns it into one flat file name, so the same URL always maps to
			// the same cache file.
			return folderPath + "/" + WWW.EscapeURL(url) + ".jpg";
		}
		bool IsImageValid(Texture2D image){
			return image.width > MIN_SIZE && image.height > MIN_SIZE;
		}
		
		public void Download(string url, Action<Texture2D> downloaded){
			if(string.IsNullOrEmpty(url) || downloaded == null){
				WelrinorLog.Error("DownloadImageInternal- Download: url is empty");
				return;	
			}
			try{
				if(File.Exists(GetPersistentFilePath(url))){
					Texture2D texture = new Texture2D(2,2,TextureFormat.ARGB32,false);
					texture.LoadImage(File.ReadAllBytes(GetPersistentFilePath(url)));
					if(texture != null){
						if(IsImageValid(texture)){
							if(downloaded != null){
								downloaded(texture);
							}
							return;
						}else{
							// A too-small cached image is destroyed and its file removed, then
							// control falls through to a fresh download.
							Destroy(texture);
							File.Delete(GetPersistentFilePath(url));
						}
					}
				}
			}catch(Exception e){
				
			}
			// Reached on a cache miss, an invalid cached file, or any exception while reading the
			// cache.
			StartCoroutine(DownloadImageInternal(url, downloaded));
		}
		IEnumerator DownloadImageInternal(string url, Action<Texture2D> downloaded){
			while(!Caching.ready){
				yield return null;
			}
			using(WWW www = new WWW(url)){
				yield return www;
				// On a network error the callback is never called.
				if(www.isDone && string.IsNullOrEmpty(www.error)){	
					Texture2D downloadedTexture = www.texture;
					try{
						if(IsImageValid(downloadedTexture)){
							File.WriteAllBytes(GetPersistentFilePath(url), downloadedTexture.EncodeToJPG());
						}
					}catch(Exception e){
					}
					// The callback still receives textures that failed the size check; they are
					// just not cached.
					downloaded(downloadedTexture);
				}
			}
		}
		void OnDestroy(){
			LeanTween.cancel(gameObject);	
		}
		void Start(){
			LeanTween.delayedCall(gameObject, 5f, () => {
				try{
					DoCleanUp();
				}catch(Exception e){
					
				}
			});
		}
		void DoCleanUp(){
			// The DateTime.MinValue default makes the first run always proceed.
			if(DateTime.UtcNow.Subtract(WelrinorPlayerPrefs.GetDate(CLEAN_TIME_KEY,DateTime.MinValue)).TotalHours < CLEAN_SCHEDULE_HOURS){
				WelrinorLog.Info("[BundleCleanup] Not running the cleanup..");
				return;
			}
			var folderPath = Application.persistentDataPath + "/" + FOLDER_NAME;
			WelrinorLog.Info("[BundleCleanup] Starting the cleanup :" + folderPath);
			if(!Directory.Exists(folderPath)){
				WelrinorLog.Dbg("Directory does not exist");
				// Returning here skips storing the cleanup time, so the check runs again on the
				// next start.
				return;
			}
			var files = Directory.GetFiles(folderPath,"*.*",SearchOption.AllDirectories);
			foreach(var file in files){
				if(DateTime.UtcNow.Subtract(File.GetCreationTimeUtc(file)).TotalDays > CLEAN_DAYS){
					WelrinorLog.Info("Deleting: " + file);
					File.Delete(file);
				}
			}
			WelrinorPlayerPrefs.SetDate(CLEAN_TIME_KEY,DateTime.UtcNow);
		}
	}
}
