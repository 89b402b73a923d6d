/*
 * Types text into the GUIText one character at a time at charPerSecond, then restarts resetSeconds
 * after the reveal ends.
 */
using UnityEngine;
using System;

namespace Welrinor
{
	public class AnimateGuiText : MonoBehaviour
	{
		public string text;
		public int charPerSecond = 16;
		public int resetSeconds = 10;
		
		private float startTime;
		private string value;
		private int totalTime;

		public void SetValue (string _value)
		{
			if (string.IsNullOrEmpty(_value) == false) {
				
				value = _value;
				
				startTime = Time.time;
				// Whole seconds, rounded up: 20 characters at 16 per second give 2, so the reveal
				// spreads over 2 s.
				totalTime = (int)Math.Ceiling((double)value.Length / charPerSecond);
			}
		}
		
		void Start()
		{
			SetValue(text);
		}
		
		void Update()
		{
			if (string.IsNullOrEmpty (value))
				return;
			
			int currentPos = (int)Mathf.Lerp(0, value.Length, (Time.time - startTime) / totalTime);
			
			guiText.text = value.Substring(0, currentPos);
		}
		
		void FixedUpdate()
		{
			if (Time.time - startTime - totalTime > resetSeconds){
				
				SetValue(value);
			}
		}
	}
}
