/*
 * Lets Unity code wait for a Task without blocking. Each Execute overload starts a coroutine on
 * this singleton that checks IsCompleted once per frame and then passes the task to the callback
 * on the main thread. The callback gets the task whether it ran to completion, faulted or was
 * cancelled, so it must inspect the task itself. If this object is disabled or destroyed, the
 * coroutine stops and the callback never runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;

namespace Welrinor
{
	public class WelrinorQuick : WelrinorSingleton<WelrinorQuick>
	{
		#region Exception handling helper methods
		/// <summary>
		/// Joins the outer message and each non-null inner message, each wrapped in brackets,
		/// giving for example "[A][B]"; a null exception gives an empty string.
		/// </summary>
		public static string GetExceptionDetails(System.AggregateException ex)
		{
			string details = string.Empty;
			if (ex != null)
			{
				details = details + '[' + ex.Message + ']';

				if (ex.InnerExceptions != null)
				{
					foreach (System.Exception iex in ex.InnerExceptions)
					{
						if (iex != null)
						{
							details = details + '[' + iex.Message + ']';
						}
					}
				}
			}
			return details;
		}

		#endregion
		public void Execute(Task t,System.Action<Task> onComplete) {
			StartCoroutine(ExecuteCor(t,onComplete));
		}
		public void Execute(Task<string> t,System.Action<Task<string>> onComplete) {
			StartCoroutine(ExecuteCor(t,onComplete));
		} 
		public void Execute(Task<ParseObject> t,System.Action<Task<ParseObject>> onComplete) {
			StartCoroutine(ExecuteCor(t,onComplete));
		}
			
		public void Execute<T>(Task<T> t,System.Action<Task<T>> onComplete) {
			StartCoroutine(ExecuteCor(t,onComplete));
		}
		public void Execute<T>(Task<System.Collections.Generic.IEnumerable<T>> t,System.Action<Task<System.Collections.Generic.IEnumerable<T>>> onComplete)
		where T : ParseObject { 
			StartCoroutine(ExecuteCor(t,onComplete));
		}

		IEnumerator ExecuteCor(Task t,System.Action<Task> onComplete) {
			
			// A task that has already finished skips the loop, so the callback runs inside the
			// Execute call itself.
			while(!t.IsCompleted) {
				yield return null;
			}
			
			onComplete(t);
			
		}
		IEnumerator ExecuteCor<T>(Task<T> t,System.Action<Task<T>> onComplete) {
			while(!t.IsCompleted) {
				yield return null;
			}
			//Transmission is complete.
			
			onComplete(t);
			
		}
		IEnumerator ExecuteCor(Task<ParseObject> t,System.Action<Task<ParseObject>> onComplete) {
			while(!t.IsCompleted) {
				yield return null;
			}
			//Transmission is complete.
			
			onComplete(t);
			
		}

		IEnumerator ExecuteCor(Task<string> t,System.Action<Task<string>> onComplete) {
			while(!t.IsCompleted) {
				yield return null;
			}
			//Transmission is complete.
			
			onComplete(t);
			
		}

		IEnumerator ExecuteCor<T>(Task<System.Collections.Generic.IEnumerable<T>> t,System.Action<Task<System.Collections.Generic.IEnumerable<T>>> onComplete)
		where T : ParseObject {
			while(!t.IsCompleted) {
				yield return null;
			}
			//Transmission is complete.
			
			onComplete(t);
			
		}

		
	}
}
