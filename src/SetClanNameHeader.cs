/*
 * Shows the hero name from AppData in upper case. It is set at Start and again on each AppData
 * change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Text))]
	public class SetClanNameHeader : MonoBehaviour
	{
	
		Text text;

		void Awake ()
		{
			text = GetComponent<Text>();
			AppData.OnAppDataChanged += Refresh;
		}

		void Start ()
		{
			Refresh();
		}

		void OnDestroy ()
		{
			AppData.OnAppDataChanged -= Refresh;
		}

		void Refresh ()
		{
			text.text = AppData.Instance.GetHeroName(Celebrity.NONE, true, string.Empty).ToUpper();
		}

	}
