/*
 * Watches Unity log output. OnGUI draws the latest message. Messages containing the interstitial
 * request path put their type, text and stack trace in CBLog, and the link target from Parse in
 * cbStack. Parse finds the "link" value by plain text search rather than JSON, unescapes it and
 * reads its query through UrlParams. ExtractUrl reads the same value through SimpleJSON.
 * GAHandleLog turns errors and exceptions into non-fatal Google Analytics exception hits.
 */
using UnityEngine;

public class LogParser : MonoBehaviour {

	public UnityEngine.UI.Text CBLog;
	public UnityEngine.UI.Text cbStack;
	string lastLog;
	// Use this for initialization
	void Start () {
		// Registered with the main-thread variant, as HandleLog sets UI texts and the field OnGUI
		// reads.
		Application.RegisterLogCallback (HandleLog);
	}

	void OnDestroy () {
		// Passing null clears the callback, so the log stream no longer reaches this destroyed
		// component.
		Application.RegisterLogCallback (null);
	}

	void HandleLog(string logString, string stackTrace, LogType type) {
		lastLog = logString;

		if (logString.Contains ("/interstitial/get")) {
			CBLog.text = type.ToString () + " : " + logString + " : " + stackTrace;
			cbStack.text = Parse (logString);
		}
	}

	void ExtractUrl(string log)
	{
		SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse (log);
		if (node == null) {
			return;
		}

		SimpleJSON.JSONNode linkNode = node ["link"];
		if (linkNode == null) {
			return;
		}
		// SimpleJSON converts the node to its string value here.
		string link = linkNode;

		System.Collections.Generic.Dictionary<string,string> dict= UrlParams(WWW.UnEscapeURL(link));

		string deepLink = string.Empty;
		string url = string.Empty;
		string cpi = string.Empty;

		dict.TryGetValue ("deeplink", out deepLink);
		dict.TryGetValue ("url", out url);
		dict.TryGetValue ("cpi", out cpi);

		// Only url reaches the text; a missing key leaves it null.
		CBLog.text = url;
	}

	string Parse(string clickStr)
	{
		int index = clickStr.IndexOf("\"link\"");

		if (index == -1) {
			return " Index is -1";
		}
		
		int start = clickStr.IndexOf (":", index + 1);
		// Both searches start after the key, so end is the first comma following "link". A literal
		// comma inside the value would cut it short.
		int end = clickStr.IndexOf(",", index + 1);

		if (start == -1 || end == -1) {
			return " start or end is -1";
		}
		
		// Example: from "link": "a?deeplink=x&url=y", the slice is the quoted value between the
		// colon and the comma, and Parse returns x because deeplink is checked before url.
		string url = clickStr.Substring(start + 1 , end - start - 1 );
		// Strips the space and quote characters left around the value.
		url = url.Trim (" :\"".ToCharArray ());
		
		url = WWW.UnEscapeURL (url);
		
		System.Collections.Generic.Dictionary<string,string> dict= UrlParams(url);
		
		string deepLink = string.Empty;
		string appStore = string.Empty;
		
		if (dict.TryGetValue ("deeplink", out deepLink)) {
			return deepLink;
		}
		
		if (dict.TryGetValue ("url", out appStore)) {
			return appStore;	
		}

		return "No idea";
	}
	
	System.Collections.Generic.Dictionary<string, string> UrlParams(string clickLink)
	{
		int start = clickLink.IndexOf ("?");

		if (start != -1) {
			clickLink = clickLink.Substring(start + 1);
		}

		System.Collections.Generic.Dictionary<string, string> paramMap = new System.Collections.Generic.Dictionary<string, string>();
		
		// Example: "a?x=1&&y=2&z" keeps x=1 and y=2. The empty piece is dropped, and z is dropped
		// because it has no '='.
		string[] arr = clickLink.Split ("&".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
		
		foreach (string s in arr) {
			int indexOfEqual = s.IndexOf ("=");
			if (indexOfEqual != -1) {
				string key = s.Substring (0, indexOfEqual);
				string val = s.Substring (indexOfEqual + 1);
				// Add throws on a repeated key, so a query naming the same parameter twice fails
				// the whole call.
				paramMap.Add (key, val);
			}
		}
		
		return paramMap;
	}

	void GAHandleLog (string logString, string stackTrace, LogType type)
	{
		if (GoogleAnalyticsSettings.Instance.AutoExceptionTracking == false) return;

		
		if (type == LogType.Exception)
		{
			GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EXCEPTION);
			GoogleAnalytics.Client.SetExceptionDescription(logString);
			GoogleAnalytics.Client.SetScreenName(Application.loadedLevelName);
			GoogleAnalytics.Client.SetDocumentTitle(stackTrace);
			GoogleAnalytics.Client.SetIsFatalException(false);
			GoogleAnalytics.Client.Send();
		}
		
		
		if (type == LogType.Error)
		{
			GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EXCEPTION);
			GoogleAnalytics.Client.SetExceptionDescription(logString);
			GoogleAnalytics.Client.SetScreenName(Application.loadedLevelName);
			GoogleAnalytics.Client.SetDocumentTitle(stackTrace);
			GoogleAnalytics.Client.SetIsFatalException(false);
			GoogleAnalytics.Client.Send();
		}
	}

	void OnGUI()
	{
		GUI.Label (new Rect (0, 0, 600, 100), lastLog);
	}

}
