// Stand-in for Stan's Assets' camera, sharing, screenshots and immersive mode (UM_Camera, UM_ShareUtility, SA_ScreenShotMaker, ImmersiveMode): prints what they would do.
using System;
using UnityEngine;

public class UM_Camera : SA_Singleton<UM_Camera> {
	public Action<UM_ImageSaveResult> OnImageSaved = delegate {};

	public void SaveImageToGalalry(Texture2D image) {
		Console.WriteLine("Camera: image saved to gallery");
		OnImageSaved(new UM_ImageSaveResult { IsSucceeded = true });
	}
}

public class UM_ImageSaveResult {
	public bool IsSucceeded;
}

public static class UM_ShareUtility {
	public static void ShareMedia(string caption, string message, Texture2D image) { Console.WriteLine("Share: " + caption + ": " + message); }
}

// A screenshot is a blank texture of the screen's size.
public class SA_ScreenShotMaker : SAC_Singleton<SA_ScreenShotMaker> {
	public Action<Texture2D> OnScreenshotReady = delegate {};

	public void GetScreenshot() {
		Console.WriteLine("Screenshot taken");
		OnScreenshotReady(new Texture2D(Screen.width, Screen.height));
	}
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode> {
	public void EnableImmersiveMode() { Console.WriteLine("Immersive mode on"); }
}
