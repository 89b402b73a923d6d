/*
 * Singleton that captures the screen in two ways: into a Texture2D passed to ScreenCaptured, or
 * into a file whose path is passed to ScreenshotCompleted. Both wait for end of frame inside a
 * coroutine, so the finished frame is read. Capture stores the file name in a field that the
 * coroutine and the path lookup read later, so a second Capture before the first finishes changes
 * the name both use. OnDestroy drops every subscriber of both events.
 */
using UnityEngine;
using System.Collections;
using System.IO;

namespace Welrinor
{
    public class Screenshot : WelrinorSingleton<Screenshot>
    {
        public delegate void ScreenCapturedDelegate(Texture2D screenCapture);

        public event ScreenCapturedDelegate ScreenCaptured;

        public delegate void ScreenshotCompletedDelegate(string filePath);

        public event ScreenshotCompletedDelegate ScreenshotCompleted;

        public void CaptureScreen(int border = 0)
        {
            Rect rect = new Rect(0, 0, Screen.width, Screen.height);
            CaptureScreenPixels(rect, border);
        }

        public void CaptureScreenPixels(Rect screenRect, int border = 0)
        {
            WelrinorLog.Dbg("Capturing Screen at: " + screenRect.ToCoolString());
            // Starting a coroutine by name passes a single argument, so the rectangle and border
            // travel together in CaptureScreenInfo.
            StartCoroutine("CaptureScreenPixelsCoroutine", new CaptureScreenInfo { rect = screenRect, border = border });
        }

        struct CaptureScreenInfo {
            public Rect rect;
            public int border;
        }

        IEnumerator CaptureScreenPixelsCoroutine(CaptureScreenInfo captureScreenInfo)
        {
            yield return (new WaitForEndOfFrame());
            // The texture is larger by the border on each side, e.g. 1920x1080 with border 10
            // gives 1940x1100; pixels are read in at offset (border, border).
            Texture2D tex = new Texture2D (
                (int) captureScreenInfo.rect.width + captureScreenInfo.border * 2, 
                (int) captureScreenInfo.rect.height + captureScreenInfo.border * 2,
                TextureFormat.RGB24, 
                false);
            tex.ReadPixels(
                captureScreenInfo.rect, 
                captureScreenInfo.border, 
                captureScreenInfo.border);
            tex.Apply();
            if (ScreenCaptured != null)
            {
                ScreenCaptured(tex);
            }
        }

        public void Capture(string fileName)
        {
            WelrinorLog.Dbg("Capture is called.");
            this.fileName = fileName;
            
            if (File.Exists(getScreenShotFilePath())) {
                WelrinorLog.Dbg("Deleting the file at: " + getScreenShotFilePath());
            } else {
                WelrinorLog.Dbg("[not deleting] File does not exists at:  " + getScreenShotFilePath());
            }

            StartCoroutine("CaptureCoroutine");
        }

        // @property string fileName
        private string fileName;

        // Private coroutine logic for taking the screenshot
            IEnumerator CaptureCoroutine()
        {
            WelrinorLog.Dbg("CaptureCoroutine is called.");
            // Wait until rendering of current frame is finished
            yield return (new WaitForEndOfFrame());

            // we need to wait for end of frame or we will have issues with framerate
            WelrinorLog.Dbg("CaptureCoroutine screen is getting called.");
            // getScreenShotFilePath reports the file as the bare name in the editor and under
            // persistentDataPath elsewhere.
            Application.CaptureScreenshot(fileName);

            // rest one frame to finish capture
            yield return null;
            if (ScreenshotCompleted != null)
            {
                ScreenshotCompleted(getScreenShotFilePath());
            }
            WelrinorLog.Dbg("CaptureCoroutine is finished.");
        }

        string getScreenShotFilePath()
        {
            if (Application.isEditor)
            {
                return fileName;
            }

            return Path.Combine(Application.persistentDataPath, fileName);
        }
        
        void OnDestroy ()
        {
            if (ScreenshotCompleted != null)
            {
                // Removing each delegate and then nulling the event leaves the destroyed singleton
                // holding no subscriber references.
                foreach (ScreenshotCompletedDelegate d in ScreenshotCompleted.GetInvocationList())
                {
                    ScreenshotCompleted -= d;
                }
                ScreenshotCompleted = null;
            }

            if (ScreenCaptured != null)
            {
                foreach (ScreenCapturedDelegate d in ScreenCaptured.GetInvocationList())
                {
                    ScreenCaptured -= d;
                }
                ScreenCaptured = null;
            }
        }
    }
}
