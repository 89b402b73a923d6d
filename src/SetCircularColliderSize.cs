/*
 * Fits a CircleCollider2D to its RectTransform once after each enable. OnEnable raises a flag, and
 * the next Update consumes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[ExecuteInEditMode]
	[RequireComponent(typeof(RectTransform), typeof(CircleCollider2D))]
	public class SetCircularColliderSize : MonoBehaviour
	{
		CircleCollider2D myCollider;
		RectTransform myRectTransform;

		bool triggerRefresh;

		public float offSetPercent;

		void Awake ()
		{
			myCollider = GetComponent<CircleCollider2D> ();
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
			myCollider.center = myRectTransform.rect.center;
			float averageSize = (myRectTransform.rect.size.x + myRectTransform.rect.size.y) / 2;
			// offSetPercent shrinks the radius. For example, a 200x100 rect averages to 150, and
			// with 10 percent the radius is 0.9 * 150 / 2 = 67.5.
			myCollider.radius = (1 - offSetPercent / 100) * averageSize / 2;
		}

	}
