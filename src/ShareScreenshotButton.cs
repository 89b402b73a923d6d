using Welrinor;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image), typeof(Button))]
public class ShareScreenshotButton : WelrinorButtonBase
{
    /// <summary>
    /// Set before the capture is requested and cleared by OnShareFinished, or when the capture
    /// returns nothing, so a second click while a share is open only logs.
    /// </summary>
    private bool isSharing = false;

    public Sprite redSweetAndroid, redSweetIos;
    public Sprite greenAndroid, greenIos;

    private Image img;
    private WelrinorButtonAnimated welrinorButtonAnimated;

    private void Awake()
    {
        // Keeps the base class setup, since this Awake hides the base one.
        base.Awake();
        img = GetComponent<Image>();
        welrinorButtonAnimated = GetComponent<WelrinorButtonAnimated>();
        // Paired with the unsubscribe in OnDestroy, so the sprite follows theme changes for the
        // object's whole life.
        AppData.OnAppDataChanged += Refresh;
    }

    void Start()
    {
        Refresh();
    }

    void OnDestroy()
    {
        AppData.OnAppDataChanged -= Refresh;
    }

    void Refresh()
    {
        switch (AppData.Instance.MyTheme)
        {
            case Theme.GREEN_LEAVES:
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        img.sprite = greenAndroid;
                    }
                    else
                    {
                        img.sprite = greenIos;
                    }
                    break;
                }
            default:
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        img.sprite = redSweetAndroid;
                    }
                    else
                    {
                        img.sprite = redSweetIos;
                    }
                    break;
                }
        }

        // Hides the button when no sprite is assigned for the current theme and platform.
        img.enabled = (img.sprite != null);
    }

    protected override void OnClick()
    {
        // The first share click completes this training step and hides its help hint.
        if (!HelpScreenConfig.Instance.UserTraining.GameOverShare)
        {
            HelpScreenConfig.Instance.CompletedGameOverShare();
            if (welrinorButtonAnimated != null)
            {
                welrinorButtonAnimated.HideHelp();
            }
        }

        HostCanvas.Instance.dialog.Hide();

        if (isSharing)
        {
            WelrinorLog.Info("Already sharing screenshot, please wait..");
            return;
        }

        isSharing = true;
        // The capture is deferred one frame, and the handler is subscribed just before the request
        // so it receives this result.
        WelrinorTween.Instance.DelayFrame(delegate
        {
            SAC_Singleton<SA_ScreenShotMaker>.instance.OnScreenshotReady += OnScreenshotReady;
            SAC_Singleton<SA_ScreenShotMaker>.instance.GetScreenshot();
        });
    }

    private void OnScreenshotReady(Texture2D screenshot)
    {
        // Unsubscribing first makes the handler run once per request.
        SAC_Singleton<SA_ScreenShotMaker>.instance.OnScreenshotReady -= OnScreenshotReady;

        // Unity's null check, true when this component was destroyed while the capture ran.
        if (this != null)
        {
            if (screenshot != null)
            {
                // Auto text is added only while the configured ShareAutoText is above the player's
                // level. With 5 and level 3 the text is added; at level 5 it is empty.
                string txt = ParseConfigDownloader.Instance.config.ShareAutoText > ManaManager.Instance.Level ? Communicator.GetSharingText() : string.Empty;
                LeanTween.delayedCall(0.1f, delegate ()
                {
                    // I think delayCall is needed to escape creation of the following IOS error 
                    // "-[ABPersonViewController setMaximizeViewFrameEdgeInset:]: unrecognized selector sent to instance 0x15eba660. Please give feedback to Apple at bugreport.apple.com"
                    // The error that was created might have nothing to do with the app itself. Regardless, adding this delayedCall prevents it.
                    SharePhotoUI.Instance.ShowShare(txt, screenshot, OnShareFinished);
                });
            }
            else
            {
                isSharing = false;
            }
        }
    }

    private void OnShareFinished()
    {
        isSharing = false;
    }
}
