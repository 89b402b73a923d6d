using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Text))]
	public class SetBedroomText : MonoBehaviour
	{
		/// <summary>
		/// Runs on every enable, so text set by anything else is overwritten.
		/// </summary>
		void OnEnable ()
		{
			GetComponent<Text>().text = "Come later for more fame";
			// This version's bedroom has nothing to teach, so reaching it completes its training step.
			HelpScreenConfig.Instance.CompletedBedroom();
		}
	}
