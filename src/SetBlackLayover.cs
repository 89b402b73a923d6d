/*
 * Tints the Image black at the configured alpha once, at Start, in play mode and edit mode.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Image)), ExecuteInEditMode]
	public class SetBlackLayover :MonoBehaviour
	{
		Image img;
		public float alpha = 0.8f;

		void Awake ()
		{
			img = GetComponent<Image>();
		}

		void Start ()
		{
			Set();
		}

		void Set ()
		{
			img.color = new Color(0,0,0,alpha);
		}
	}
