/*
 * Empty MonoBehaviour with no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	public class SetRemoveAdVisibility : MonoBehaviour
	{
	}
