/*
 * Runs a standalone copy of the link-extraction steps at startup: Start passes the fixed string
 * TEST to Parse and logs the result. Parse locates the "link" entry by text position, trims and
 * unescapes the slice, and reads its query with UrlParams. UrlParams logs the link before and
 * after cutting at the first '?'. Deeplink wins over url, and problems come back as quoted
 * messages instead of exceptions.
 */
using UnityEngine;

public class TestLog : MonoBehaviour {

	/// <summary>
	/// A captured log fragment. Parse needs only that it contains "link" followed by a colon and a
	/// later comma, not that it is valid JSON.
	/// </summary>
	const string TEST = "\"type\":\"native\",\"to\":\"5446b0ccc26ee47f19b847e4\",\"link\":\"http://live.chartboost.com/api/click.json?cgn=%7B%22to%22%3A%225446b0ccc26ee47f19b847e4%22%2C%22cgn%22%3A%22546aa6c504b01631ef0791ba%22%2C%22click_id%22%3A%22554559baa438d4a16384c4b6%22%2C%22condition_set%22%3A%22SR9aMU0TBE%22%2C%22bid_type%22%3A%22cpi%22%2C%22cpc%22%3A0.0%2C%22cpcv%22%3A0.0%2C%22cpi%22%3A3.0%2C%22cpm%22%3A0.0%2C%22ctr%22%3A0.10306903%2C%22ecpm%22%3A3.1151782550427907%2C%22ir%22%3A0.010074731%2C%22ocpc%22%3A0.030224193%2C%22source_tag%22%3A%22strategy_defaultAdTarget%22%2C%22experiment%22%3A%22misc_hostname_adserver-production-e1e-015.caffeine.io%2Cstrategy_defaultAdTarget%2Cexp_adrel_ecpm.model_app_specific_ecpm_treatment%22%2C%22impression_id%22%3A%22fde107bc1a742bd04c80a6558bc9572837dec2ac%22%2C%22location%22%3A%22Default%22%2C%22published_in%22%3A%2255454bda04b0167fe7c5f321%22%7D&condition_set=SR9aMU0TBE&model=Nexus+5&url=market%3A%2F%2Fdetails%3Fid%3Dcom.d3p.mpq&os=Android+5.1.1&creative=5538304904b01653fe0fd4e8&to=5446b0ccc26ee47f19b847e4&hidentifier=613a323a7b733a343a2267616964223b733a33363a2239643530366637642d643432322d343733632d396162312d396637383166653763633839223b733a333a22696661223b733a33323a223964353036663764643432323437336339616231396637383166653763633839223b7d&signature=98b9ba37b8b32c800a3da103b94c7554&app=552d543e0d602565f062bb25\",\"cgn\":\"{\"to\":\"5446b0ccc26ee47f19b847e4\",\"cgn\":\"546aa6c504b01631ef0791ba\",\"click_id\":\"554559baa438d4a16384c4b6\",\"condition_set\":\"SR9aMU0TBE\",\"bid_type\":\"cpi\",\"cpc\":0.0,\"cpcv\":0.0,\"cpi\":3.0,\"cpm\":0.0,\"ctr\":0.10306903,\"ecpm\":3.1151782550427907,\"ir\":0.010074731,\"ocpc\":0.030224193,\"source_tag\":\"strategy_defaultAdTarget\",\"experiment\":\"misc_hostname_adserver-production-e1e-015.caffeine.io,strategy_defaultAdTarget,exp_adrel_ecpm.model_app_specific_ecpm_treatment\",\"impression_id\":\"fde107bc1a742bd04c80a6558bc9572837dec2ac\",\"location\":\"Default\",\"published_in\":\"55454bda04b0167fe7c5f321\"}\",\"creative\":\"{\"creative_id\":\"5538304904b01653fe0fd4e8\",\"creative_size\":\"huge\",\"creative_ratio\":\"16:9\",\"frame\":\"default\",\"close_button\":\"default\"}\",\"assets\":{\"ad-landscape\":{\"url\":\"http://ads.cb-cdn.com/creatives/5446b0ccc26ee47f19b847e4/68acc8683277a403e7423ea781b17cafd1a1be31.jpeg\",\"checksum\":\"68acc8683277a403e7423ea781b17cafd1a1be31\",\"scale\":1.0,\"offset\":{\"x\":0,\"y\":0}},\"close-landscape\":{\"url\":\"http://ads.cb-cdn.com/static-assets/interstitials-v2/close-buttons/60x60.png\",\"checksum\":\"4f10e59a095e24b9cf7ac8e626b34d78e5b873fa\",\"scale\":0.75,\"offset\":{\"x\":715,\"y\":-410}},\"frame-landscape\":{\"url\":\"http://ads.cb-cdn.com/static";

	string Parse(string clickStr)
	{
		int index = clickStr.IndexOf("\"link\"");
		
		if (index == -1) {
			return " Index is -1";
		}
		
		// Both searches start just after the quote that opens the key, so start is the colon after
		// "link" and end is the first comma after it.
		int start = clickStr.IndexOf (":", index + 1);
		int end = clickStr.IndexOf(",", index + 1);
		
		if (start == -1 || end == -1) {
			return " start or end is -1";
		}
		
		string url = clickStr.Substring(start + 1 , end - start );
		url = url.Trim (" :\"".ToCharArray ());
		
		// Unescaping comes before the split, so percent-encoded & and = inside a value also
		// separate entries.
		url = WWW.UnEscapeURL (url);
		
		System.Collections.Generic.Dictionary<string,string> dict= UrlParams(url);
		
		string deepLink = string.Empty;
		string appStore = string.Empty;
		
		// Returns the first of deeplink and url that exists; "No idea" means neither was present.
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
		Debug.Log ("-- clickLink : " + clickLink);

		// Only the first '?' marks the query, so a later '?' inside a value stays in that value.
		// With no '?', the whole string is read as the query.
		int start = clickLink.IndexOf ("?");
		
		if (start != -1) {
			clickLink = clickLink.Substring(start + 1);
		}

		Debug.Log ("-- clickLink : " + clickLink);

		System.Collections.Generic.Dictionary<string, string> paramMap = new System.Collections.Generic.Dictionary<string, string>();
		
		// Empty pieces from doubled or trailing '&' are dropped, and pieces without '=' are
		// skipped below.
		string[] arr = clickLink.Split ("&".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
		
		foreach (string s in arr) {
			int indexOfEqual = s.IndexOf ("=");
			if (indexOfEqual != -1) {
				string key = s.Substring (0, indexOfEqual);
				// Splitting at the first '=' keeps any later '=' in the value, so k=a=b gives the
				// value a=b.
				string val = s.Substring (indexOfEqual + 1);
				// A repeated key makes Add throw, ending the whole parse.
				paramMap.Add (key, val);
			}
		}
		
		return paramMap;
	}

	// Use this for initialization
	void Start () {
		Debug.Log ("--" + Parse (TEST));
	}

}
