/*
 * Sizes a BoxCollider2D to its RectTransform once after each enable. OnEnable raises a flag, and
 * the next Update consumes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[ExecuteInEditMode]
	[RequireComponent(typeof(RectTransform), typeof(BoxCollider2D))]
	public class SetColliderSize : MonoBehaviour
	{
		BoxCollider2D myBoxCollider;
		RectTransform myRectTransform;

		bool triggerRefresh;

		void Awake ()
		{
			myBoxCollider = GetComponent<BoxCollider2D> ();
			myRectTransform = GetComponent<RectTransform> ();
		}

		void OnEnable ()
		{
			triggerRefresh = true;
		}

		void Update ()
		{
			if (triggerRefresh) {
				Refresh ();
				triggerRefresh = false;
			}
		}

		protected void Refresh ()
		{
			myBoxCollider.center = myRectTransform.rect.center;
			// The box matches the rect exactly, with no offset, unlike the circular version.
			myBoxCollider.size = myRectTransform.rect.size;
		}

	}
