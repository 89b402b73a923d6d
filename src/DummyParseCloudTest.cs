/*
 * Exercises Parse Cloud Code calls and the current user's currency fields, logging each outcome.
 * CallMethod and CallAndroid send receipt-validation parameters and handle the reply in a task
 * continuation. Cor and CorHello are coroutines that wait for their task by polling once per
 * frame. OnParseLoginCompleted is a one-shot handler that reloads the loader scene, and
 * TestLocalSave changes diamond and gold on the current user around a save call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using Welrinor;

public class DummyParseCloudTest : MonoBehaviour
{
    private void CallMethod()
    {
        // Parameters reach the cloud function as a name-to-value dictionary. isTest is sent as
        // true, and the receipt is a fixed encoded string.
        var methodParams = new Dictionary<string, object>
        {
            {"isTest", true},
            {"transactionId", " 7833382.23232"},
            {"receipt", "ew0KCSJzaWduYXR1cmUiID0gIkFwTVVCQzg2QWx6TmlrVjVZdHJaQU1pSlFiSzhFZGVYazYza1dCQVh6bEM4ZFhHdWpxNDdabklZS29GRTFvTi9GUzhjWGxGZnA5WVh0OWlNQmRMMjUwbFJSbWlOR2J5aGl0cnlZVkFRb3JpMzJXOWFSMFQ4TC9hWVZCZGZXK095L1F5UFpFbW9OS3hobnQyV05TVURvVWhaOForNHBQNzBwZTVrVVFsYmRJVmhBQUFEVnpDQ0ExTXdnZ0k3b0FNQ0FRSUNDR1VVa1UzWldBUzFNQTBHQ1NxR1NJYjNEUUVCQlFVQU1IOHhDekFKQmdOVkJBWVRBbFZUTVJNd0VRWURWUVFLREFwQmNIQnNaU0JKYm1NdU1TWXdKQVlEVlFRTERCMUJjSEJzWlNCRFpYSjBhV1pwWTJGMGFXOXVJRUYxZEdodmNtbDBlVEV6TURFR0ExVUVBd3dxUVhCd2JHVWdhVlIxYm1WeklGTjBiM0psSUVObGNuUnBabWxqWVhScGIyNGdRWFYwYUc5eWFYUjVNQjRYRFRBNU1EWXhOVEl5TURVMU5sb1hEVEUwTURZeE5ESXlNRFUxTmxvd1pERWpNQ0VHQTFVRUF3d2FVSFZ5WTJoaGMyVlNaV05sYVhCMFEyVnlkR2xtYVdOaGRHVXhHekFaQmdOVkJBc01Fa0Z3Y0d4bElHbFVkVzVsY3lCVGRHOXlaVEVUTUJFR0ExVUVDZ3dLUVhCd2JHVWdTVzVqTGpFTE1Ba0dBMVVFQmhNQ1ZWTXdnWjh3RFFZSktvWklodmNOQVFFQkJRQURnWTBBTUlHSkFvR0JBTXJSakYyY3Q0SXJTZGlUQ2hhSTBnOHB3di9jbUhzOHAvUndWL3J0LzkxWEtWaE5sNFhJQmltS2pRUU5mZ0hzRHM2eWp1KytEcktKRTd1S3NwaE1kZEtZZkZFNXJHWHNBZEJFakJ3Ukl4ZXhUZXZ4M0hMRUZHQXQxbW9LeDUwOWRoeHRpSWREZ0p2MllhVnM0OUIwdUp2TmR5NlNNcU5OTEhzREx6RFM5b1pIQWdNQkFBR2pjakJ3TUF3R0ExVWRFd0VCL3dRQ01BQXdId1lEVlIwakJCZ3dGb0FVTmgzbzRwMkMwZ0VZdFRKckR0ZERDNUZZUXpvd0RnWURWUjBQQVFIL0JBUURBZ2VBTUIwR0ExVWREZ1FXQkJTcGc0UHlHVWpGUGhKWENCVE16YU4rbVY4azlUQVFCZ29xaGtpRzkyTmtCZ1VCQkFJRkFEQU5CZ2txaGtpRzl3MEJBUVVGQUFPQ0FRRUFFYVNiUGp0bU40Qy9JQjNRRXBLMzJSeGFjQ0RYZFZYQWVWUmVTNUZhWnhjK3Q4OHBRUDkzQmlBeHZkVy8zZVRTTUdZNUZiZUFZTDNldHFQNWdtOHdyRm9qWDBpa3lWUlN0USsvQVEwS0VqdHFCMDdrTHM5UVVlOGN6UjhVR2ZkTTFFdW1WL1VndkRkNE53Tll4TFFNZzRXVFFmZ2tRUVZ5OEdYWndWSGdiRS9VQzZZNzA1M3BHWEJrNTFOUE0zd294aGQzZ1NSTHZYaitsb0hzU3RjVEVxZTlwQkRwbUc1K3NrNHR3K0dLM0dNZUVONS8rZTFRVDlucC9LbDFuaithQnc3QzB4c3kwYkZuYUFkMWNTUzZ4ZG9yeS9DVXZNNmd0S3Ntbk9PZHFUZXNicDBiczhzbjZXcXMwQzlkZ2N4Ukh1T01aMnRtOG5wTFVtN2FyZ09TelE9PSI7DQoJInB1cmNoYXNlLWluZm8iID0gImV3b0pJbTl5YVdkcGJtRnNMWEIxY21Ob1lYTmxMV1JoZEdVdGNITjBJaUE5SUNJeU1ERXlMVEEwTFRNd0lEQTRPakExT2pVMUlFRnRaWEpwWTJFdlRHOXpYMEZ1WjJWc1pYTWlPd29KSW05eWFXZHBibUZzTFhSeVlXNXpZV04wYVc5dUxXbGtJaUE5SUNJeE1EQXdNREF3TURRMk1UYzRPREUzSWpzS0NTSmlkbkp6SWlBOUlDSXlNREV5TURReU55STdDZ2tpZEhKaGJuTmhZM1JwYjI0dGFXUWlJRDBnSWpFd01EQXdNREF3TkRZeE56ZzRNVGNpT3dvSkluRjFZVzUwYVhSNUlpQTlJQ0l4SWpzS0NTSnZjbWxuYVc1aGJDMXdkWEpqYUdGelpTMWtZWFJsTFcxeklpQTlJQ0l4TXpNMU56azRNelUxT0RZNElqc0tDU0p3Y205a2RXTjBMV2xrSWlBOUlDSmpiMjB1YldsdVpHMXZZbUZ3Y0M1a2IzZHViRzloWkNJN0Nna2lhWFJsYlMxcFpDSWdQU0FpTlRJeE1USTVPREV5SWpzS0NTSmlhV1FpSUQwZ0ltTnZiUzV0YVc1a2JXOWlZWEJ3TGsxcGJtUk5iMklpT3dvSkluQjFjbU5vWVhObExXUmhkR1V0YlhNaUlEMGdJakV6TXpVM09UZ3pOVFU0TmpnaU93b0pJbkIxY21Ob1lYTmxMV1JoZEdVaUlEMGdJakl3TVRJdE1EUXRNekFnTVRVNk1EVTZOVFVnUlhSakwwZE5WQ0k3Q2draWNIVnlZMmhoYzJVdFpHRjBaUzF3YzNRaUlEMGdJakl3TVRJdE1EUXRNekFnTURnNk1EVTZOVFVnUVcxbGNtbGpZUzlNYjNOZlFXNW5aV3hsY3lJN0Nna2liM0pwWjJsdVlXd3RjSFZ5WTJoaGMyVXRaR0YwWlNJZ1BTQWlNakF4TWkwd05DMHpNQ0F4TlRvd05UbzFOU0JGZEdNdlIwMVVJanNLZlE9PSI7DQoJImVudmlyb25tZW50IiA9ICJTYW5kYm94IjsNCgkicG9kIiA9ICIxMDAiOw0KCSJzaWduaW5nLXN0YXR1cyIgPSAiMCI7DQp9"},
        };

        Debug.Log("---Calling validateReceiptIos---");
        // CallFunctionAsync returns a task typed by its generic argument, so the reply is read as
        // a string. The continuation runs when the call finishes, which is after this method has
        // returned.
        ParseCloud.CallFunctionAsync<string>("validateReceiptIos", methodParams).ContinueWith(t =>
        {
            // A faulted task has no result to read, so its exception is logged.
            if (t.IsFaulted)
            {
                Debug.LogError("Invalid validateReceiptIos purchase: " + t.Exception);
                return;
            }

            string result = t.Result;
            Debug.Log("validateReceiptIos: Result = " + result);
        });
    }

    /// <summary>
    /// Same flow as CallMethod, but against validateReceiptAndroid and with no receipt entry in the
    /// parameters.
    /// </summary>
    private void CallAndroid()
    {
        var methodParams = new Dictionary<string, object>
        {
            {"isTest", true},
            {"transactionId", " 783338.23232"},
        };

        Debug.Log("---Calling validateReceiptAndroid---");
        ParseCloud.CallFunctionAsync<string>("validateReceiptAndroid", methodParams).ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                Debug.LogError("Invalid validateReceiptAndroid purchase: " + t.Exception);
                return;
            }

            string result = t.Result;
            Debug.Log("validateReceiptAndroid: Result = " + result);
        });
    }
	/// <summary>
	/// Waits for the validateReceipt call frame by frame. yield return null resumes the coroutine
	/// on the next frame, so the loop costs one IsCompleted check per frame and the game keeps
	/// running meanwhile. It must be started with StartCoroutine, since calling it directly only
	/// creates the iterator and runs none of its body.
	/// </summary>
	IEnumerator Cor(IDictionary<string, object> methodParams)
	{
		Debug.Log("---Calling validateReceipt again---");
		var t = ParseCloud.CallFunctionAsync<string>("validateReceipt", methodParams);
		while (!t.IsCompleted)
		{
			yield return null;
		}
		// Result is read only after IsCompleted, so the call has finished by this point.
		Debug.Log("result=  " + t.Result.ToString());
	}

    IEnumerator CorHello()
    {
        Debug.Log("---Calling Hello---");
        // An empty dictionary sends the hello function no parameters.
        var t = ParseCloud.CallFunctionAsync<string>("hello", new Dictionary<string,object>());
        while (!t.IsCompleted)
        {
            yield return null;
        }
        Debug.Log("result=  " + t.Result);
    }
	/// <summary>
	/// This is not a Unity message name, so Unity does not call it on its own. It runs only when
	/// invoked, and then sends the Android validation call.
	/// </summary>
	void StartNone()
	{
        CallAndroid();
    }

    void OnParseLoginCompleted()
    {
        // Removing itself first makes the handler run once per subscription, so a later login
        // event does not reload the scene again.
        ParseLoginManager.ParseLoginCompleted -= OnParseLoginCompleted;
        // This is build index 0, as set in Constants.Levels.
        Application.LoadLevel(Constants.Levels.LOADER);
    }

    /// <summary>
    /// Checks that currency edits on the current user persist; the cast yields null if the user is
    /// not a WelrinorUser.
    /// </summary>
    IEnumerator TestLocalSave()
    {
        Debug.Log("Parse== " + ParseUser.CurrentUser);
        Debug.Log("Parse== " + ParseManager.Instance.User.ToString());
        Debug.Log("diamond = " + (ParseUser.CurrentUser as WelrinorUser).Diamond);
        Debug.Log("gold = " + (ParseUser.CurrentUser as WelrinorUser).Gold);
        (ParseUser.CurrentUser as WelrinorUser).Diamond += 10;
        (ParseUser.CurrentUser as WelrinorUser).SaveAsync();
        // SaveAsync is not awaited. The five-second wait, counted in scaled game time, gives the
        // save time to run before the values are logged again.
        yield return new WaitForSeconds(5);
        Debug.Log("diamond = " + (ParseUser.CurrentUser as WelrinorUser).Diamond);
        Debug.Log("gold = " + (ParseUser.CurrentUser as WelrinorUser).Gold);
        (ParseUser.CurrentUser as WelrinorUser).Gold += 100;
        // The gold increase is made after the only save call here, so these logs read it from the
        // local object.
        Debug.Log("diamond = " + (ParseUser.CurrentUser as WelrinorUser).Diamond);
        Debug.Log("gold = " + (ParseUser.CurrentUser as WelrinorUser).Gold);
    }
}
