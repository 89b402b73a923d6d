/*
 * Exercises the Parse SDK. It saves objects with several field types, converts between the
 * GameScore wrapper and ParseObject, and fetches a stored GameScore by object id. It also stores
 * one object in another's field and calls three cloud functions with the same parameters at 0, 0.5
 * and 1 seconds. SleepAsync is a standalone timer-backed delay used by DemoSleep. Saves are
 * started without waiting, so outcomes appear only where a continuation logs them.
 */
using Parse;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using UnityEngine;
using Welrinor;

public class ParseDummyTest : MonoBehaviour {

	private void TestParse()
	{
		ParseObject testObject = new ParseObject("TestObject");
		testObject["foo"] = "bar2";
		testObject.SaveAsync();

		ParseObject gameScore = new ParseObject("GameScore");
		gameScore["score"] = 1337;
		gameScore["playerName"] = "Alex Sample";
		gameScore.SaveAsync();

		// Primitive Types
		// The following code sets several different fields of various supported types and then saves 
		// the object with all of the changes to the Parse Cloud.
		int myInteger = 42;
		string myString = "the number is " + myInteger;
		DateTime myDateTime = System.DateTime.Now;
		byte[] myBytes = Encoding.UTF8.GetBytes("foo");

		IList<object> myList = new List<object> ();
		myList.Add (myString);
		myList.Add (myInteger);
		
		IDictionary<string,object> myMap = new Dictionary<string, object>();
		myMap.Add("number",myInteger);
		myMap.Add("string",myString);
		
		ParseObject bigObject = new ParseObject("BigObject");
		
		// Set a number on it.
		bigObject["myNumber"] = myInteger;
		bigObject ["myString"] = myString;
		bigObject ["myDate"] = myDateTime;
		bigObject ["myData"] = myBytes;
		bigObject ["myList"] = myList;
		bigObject ["myDictionary"] = myMap;
		// Save to the cloud

		Task t= bigObject.SaveAsync ();

		Debug.Log ("Task: " + t.ToString());
	}

	// RECEIVING DATA

	private void ReadData(){
		GameScore score = new GameScore {
		                     			score = 234, playerName = "testing"
		};

		// The continuation logs the completion, cancellation and fault flags once the save ends.
		score.ToParse().SaveAsync().ContinueWith(t => {
			Debug.Log("t" + t.IsCompleted + " , " + t.IsCanceled + " , " + t.IsFaulted);
		});

		Task t2 = score.ToParse ().FetchAsync ();

		var query = ParseObject.GetQuery("GameScore");
		query.GetAsync("RkcDRzaBXg").ContinueWith(t => {
			// If the lookup faults, reading Result throws inside the continuation, and gs is never
			// logged.
			ParseObject fetchedScore = t.Result;
			GameScore gs = GameScore.newGameScore(fetchedScore);
			Debug.Log("gs== " + gs.ToString());
		});
	}

	void RelationalData(){
			ParseObject post = new ParseObject ("Post");
			post.Add ("title", "I'm Hungry");
			post.Add ("content", "Where should we go for lunch?");

			ParseObject comment = new ParseObject ("Comment");
			comment.Add ("content", "Let's do Sushirrito.");
			// The post object itself becomes the value of the comment's parent field; only comment
			// is saved directly.
			comment["parent"] = post;

	

			comment.SaveAsync();
	}

	public Task SleepAsync(TimeSpan duration) {
		var tcs = new TaskCompletionSource<int>();
		
		// Schedule the timer to fire at that given time,
		// i.e. don't have it repeat unless it's explicitly specified!
		// The callback holds the timer, so it is not collected before it fires, and disposes it.
		System.Threading.Timer timer = null;
		// The single-argument Timer starts with no due time, so timer is assigned before it can
		// ever fire and the callback can dispose it.
		timer = new System.Threading.Timer(_ => { tcs.SetResult(0); timer.Dispose(); });
		
		// The due time is the requested duration, and a period of -1 ms disables repeating. For
		// example, five seconds completes the task with 0 once, on a timer thread.
		timer.Change (duration, TimeSpan.FromMilliseconds (-1));
			
			
		return tcs.Task;
	}

	void DemoSleep(){
		this.SleepAsync (TimeSpan.FromSeconds (5)).ContinueWith(task => {
			Debug.Log("demo sleep");
		});
	}

	void Test(){
		CallCloudCode();
	}

	private void CallCloudCode() {
		string signedData = "{\"orderId\":\"YOUR_ORDER_ID\",\"packageName\":\"com.example.game\",\"productId\":\"YOUR_PRODUCT_ID\",\"purchaseTime\":0,\"purchaseState\":0,\"purchaseToken\":\"YOUR_PURCHASE_TOKEN\"}";
		string signature = "YOUR_SIGNATURE";

		// Logs the decoded bytes of a Base64 string as hyphen-separated hex. Text that is not
		// valid Base64 throws here, before any cloud call.
		convert ("PublicKeyPlaceholder");

		IDictionary<string,object> methodParams= new Dictionary <string, object>(){
			{"signedData", signedData},
			{"signature", signature}
		};
		Debug.Log ("connecting to cloud A1");
		// Each callback receives the finished task. Reading Result on a faulted task throws inside
		// the callback, after IsFaulted has been logged.
		WelrinorQuick.Instance.Execute (ParseCloud.CallFunctionAsync<string> ("validateReceiptA1", methodParams),
				
		                           (result)=>{
		                           	Debug.Log("result = " + result.IsFaulted);

									Debug.LogError(" Verification Result == " + result.Result);
								});
		// LeanTween schedules the second and third calls 0.5 and 1 second later, reusing
		// methodParams.
		LeanTween.delayedCall (
			0.5f,
			()=> {
			Debug.Log ("connecting to cloud A2");
				WelrinorQuick.Instance.Execute (ParseCloud.CallFunctionAsync<string> ("validateReceiptA2", methodParams),
				                           (result)=>{
					Debug.Log("validateReceiptA2. result = " + result.IsFaulted);
					
					Debug.LogError(" validateReceiptA2. Verification Result == " + result.Result);
				});
		});
		LeanTween.delayedCall (
			1f,
			()=> {
			Debug.Log ("connecting to cloud A3");
				WelrinorQuick.Instance.Execute (ParseCloud.CallFunctionAsync<string> ("validateReceiptA3", methodParams),
				                           (result)=>{
					Debug.Log("validateReceiptA3. result = " + result.IsFaulted);
					
					Debug.LogError(" validateReceiptA3. Verification Result == " + result.Result);
				});
		});
	}

	void convert(string s){

		Debug.Log ("-----");
		string x = BitConverter.ToString (Convert.FromBase64String (s));
		Debug.Log (x);
		Debug.Log ("-----");

	}

	[ParseClassName("GameScore")]
	public class GameScore {
		public int score;
		public string playerName;
		
		/// <summary>
		/// Returns a separate, newly built ParseObject on each call.
		/// </summary>
		public ParseObject ToParse()
		{
			ParseObject parseObject = new ParseObject ("GameScore");
			parseObject ["score"] = score;
			parseObject ["playerName"] = playerName;
			
			return parseObject;
		}

		public void FromParse(ParseObject obj)
		{
			// Reads both fields back with typed gets; newGameScore below wraps construction plus
			// this call.
			score = obj.Get<int> ("score");
			playerName = obj.Get<string> ("playerName");
		}

		public override string ToString ()
		{
			return string.Format ("[GameScore]: {0} , {1}", score, playerName);
		}
		
		public static GameScore newGameScore(ParseObject obj)
		{
			GameScore gameScore = new GameScore ();

			gameScore.FromParse (obj);

			return gameScore;
		}


		
	}

}
