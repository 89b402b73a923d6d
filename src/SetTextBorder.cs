/*
 * Every frame, picks a border size for SetBorder from an array indexed by the length of the text.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[ExecuteInEditMode,RequireComponent(typeof(SetBorder), typeof(Text))]
	public class SetTextBorder : MonoBehaviour
	{
		// number of digits, border size
		public int[] digitBorder;
		SetBorder setBorder;
		Text text;

		void Awake ()
		{
			setBorder = GetComponent<SetBorder> ();
			text = GetComponent<Text> ();
		}

		void SetValue ()
		{
			// The index is capped at the last entry. With {0,4,6,8} and "12345", the index is
			// min(3, 5) = 3, giving 8.
			setBorder.border = digitBorder [Mathf.Min (digitBorder.Length - 1, text.text.Length)];
		}

		void Update ()
		{
			SetValue ();
		}
	}
