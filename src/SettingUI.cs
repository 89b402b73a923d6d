using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	/// <summary>
	/// Adds no members. All behavior comes from CanvasUISingletonSafe.
	/// </summary>
	public class SettingUI : CanvasUISingletonSafe<SettingUI>
	{
	}
