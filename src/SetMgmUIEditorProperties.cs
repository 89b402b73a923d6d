/*
 * Empty component marked obsolete. Its only effect is that MiniGameManagerUI and PlayEventUI are
 * required on its object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[ObsoleteAttribute("Deprecated")]
	[RequireComponent(typeof(MiniGameManagerUI), typeof(PlayEventUI))]
	public class SetMgmUIEditorProperties : MonoBehaviour
	{
	}
