/*
 * Keeps named groups of UI Text components at one shared font size. Callers Register texts under a
 * group name and call QueueRefresh. The next Update runs Refresh once: it reads each text's
 * best-fit size, takes the smallest, then turns best fit off and fixes every text in the group at
 * that size. DeRegister hands a text back to best fit and queues another pass, so the rest of its
 * group is recomputed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
namespace Welrinor
{
	public class TextGroupGlobal : WelrinorSingletonSafe<TextGroupGlobal>
	{
		/// <summary>
		/// Maps each group name to its texts; Register keeps each list free of duplicates.
		/// </summary>
		Dictionary<string, List<Text>> dict = new Dictionary<string, List<Text>> ();

		bool refreshPending = false;
		const int MAX_FONT_SIZE = 100;

		public TextGroupGlobal ()
		{
		}

		public void DeRegister (string groupName, Text obj)
		{
			if (obj == null || string.IsNullOrEmpty (groupName)) {
				WelrinorLog.Error ("DeRegister: Invalid groupname or obj: " + groupName + obj);
				return;
			}

			if (dict.ContainsKey (groupName)) {
				obj.resizeTextForBestFit = true;
				dict [groupName].Remove (obj);
				Debug.LogWarning ("DeRegister");
				QueueRefresh ();
			}
		}

		public void Register (string groupName, Text obj)
		{
			if (obj == null || string.IsNullOrEmpty (groupName)) {
				WelrinorLog.Error ("Register: Invalid groupname or obj: " + groupName + obj);
				return;
			}

			if (dict.ContainsKey (groupName)) {
				if (!dict [groupName].Contains (obj)) {
					dict [groupName].Add (obj);
				}
			} else {
				dict.Add (groupName, new List<Text> { obj });
			}
		}

		public void QueueRefresh ()
		{
			refreshPending = true;
		}

		//refresh each groups to the shortest size found
		void Refresh ()
		{
			foreach (KeyValuePair<string, List<Text>> keyGroup in dict) {
			
				List<Text> list = keyGroup.Value;
				if (list == null || list.Count == 0) {
					continue;
				}
				Debug.LogWarning ("Refreshing: " + keyGroup.Key);
				int shortestFont = MAX_FONT_SIZE;

				//only need to find the shortest font for the group
				Debug.LogWarning ("shortestFont-start:" + shortestFont);
				foreach (Text uiComp in list) {
					Debug.Log ("size= " + uiComp.cachedTextGenerator.fontSizeUsedForBestFit);
					// Zero sizes are skipped, and only sizes under 100 can win. Example: best-fit
					// sizes 40, 32 and 0 give 32.
					if (uiComp != null && uiComp.cachedTextGenerator != null && uiComp.cachedTextGenerator.fontSizeUsedForBestFit > 0 && uiComp.cachedTextGenerator.fontSizeUsedForBestFit < shortestFont) {
						shortestFont = uiComp.cachedTextGenerator.fontSizeUsedForBestFit;
					}
				}
				Debug.LogWarning ("shortestFont-end:" + shortestFont);
				//found the shortest font for the group
				if (shortestFont > 0 && shortestFont < MAX_FONT_SIZE) {
					foreach (Text uiComp in list) {
						if (uiComp != null) {
							uiComp.resizeTextForBestFit = false;
							uiComp.fontSize = shortestFont;
						}
					}
				}
			}
		}

		void Update ()
		{
			// Deferring to Update collapses any number of QueueRefresh calls in a frame into one
			// pass.
			if (refreshPending) {
				Refresh ();
				refreshPending = false;
			}
		}
	}
}
