/*
 * Registers the device for push notifications and stores the resulting token in a Parse
 * _Installation object. Start subscribes to the notification controller's push-id event and then
 * asks it for the id. A successful result goes to CreateAndroidInstalliation, which builds the
 * installation with fixed app fields, Android push settings and the current user's celebrity
 * channel. It then hands the object to SaveObject for an asynchronous save whose outcome is only
 * logged. A failed registration stops at an error log and nothing is saved.
 */
using UnityEngine;
using System;
using System.Threading.Tasks;
using Welrinor;

using Parse;

public class ParsePushRegistration : MonoBehaviour
{
    public ParseObject currentInstallation = null;
    // Use this for initialization
    void Start()
    {
        // The handler is attached before the request, so a result raised synchronously inside
        // RetrieveDevicePushId is still caught.
        UM_NotificationController.instance.OnPushIdLoaded += HandleOnPushIdLoaded;
        UM_NotificationController.instance.RetrieveDevicePushId();
    } 


    private void HandleOnPushIdLoaded(UM_PushRegistrationResult registrationResult) {
        if (!registrationResult.IsSucceeded) {
            WelrinorLog.Error ("UM_PushRegistrationResult: Failed to register device for push notifications"  + registrationResult.IsFailed);
            return;
        }

        WelrinorLog.Info ("Received push token: " + registrationResult.deviceId);
        CreateAndroidInstalliation(registrationResult.deviceId);
    }

    void CreateAndroidInstalliation(string registrationId)
    {
        WelrinorLog.Info("Parse notification going to register: " + registrationId);

        ParseObject installation = CreateInstallationObject (registrationId, "android");
        installation ["pushType"] = "gcm";
        installation["GCMSenderId"] = AndroidNativeSettings.Instance.GCM_SenderId;
        SaveObject(installation);
    }

    private void SaveObject(ParseObject obj) {
           WelrinorLog.Info ("Saving Parse Installation object to cloud: " + obj.ToString ());
           WelrinorQuick.Instance.Execute (obj.SaveAsync (), delegate (System.Threading.Tasks.Task t) {
            // Success needs a completed, unfaulted, uncanceled task and an ObjectId filled in by
            // the save; every other outcome falls through to the error log.
            if (t.IsCompleted && !t.IsFaulted && !t.IsCanceled && !string.IsNullOrEmpty(obj.ObjectId)) {
                WelrinorLog.Info ("[Success]Saved parse installation id: " + obj.ObjectId);
            } else {
                WelrinorLog.Error (String.Format ("Faulted[{0}] Error saving installation {1} to parse {2}", t.IsFaulted, obj.ObjectId, WelrinorQuick.GetExceptionDetails(t.Exception)));
            }
        });
    }

    private ParseObject CreateInstallationObject(string token, string deviceType) {

        ParseObject installation = new ParseObject ("_Installation");
        // The ACL is built from the Parse user that is current when the installation is created.
        installation.ACL = new ParseACL (ParseUser.CurrentUser);
        installation ["appIdentifier"] = "com.example.BollywoodGames";
        installation ["appName"] = "Bollywood Games";
        installation ["deviceType"] = deviceType;
        installation ["language"] = Application.systemLanguage.ToString();
        installation ["timeZone"] = System.TimeZone.CurrentTimeZone.StandardName;
        installation ["appVersion"] = "1.0";
        installation ["parseVersion"] = "1.3.2";
        installation ["deviceToken"] = token;
        UpdateChannel (installation);
        return installation;
    }

    private void UpdateChannel(ParseObject obj) {
        // Every Celebrity value is removed from the channels list before the user's current one is
        // added, so only that one celebrity channel remains among them.
        obj.RemoveAllFromList<Celebrity>("channels", (Celebrity[])Enum.GetValues(typeof(Celebrity)));
        obj.AddUniqueToList ("channels", AppData.Instance.MyCelebrity);
    }
}
