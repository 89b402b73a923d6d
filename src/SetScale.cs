/*
 * Holds a scale value, default 1, with no behavior of its own.
 */
using UnityEngine;

	[ExecuteInEditMode]
	public class SetScale : MonoBehaviour
	{
		public float scale = 1f;
	}
