using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// Subscribes through AddEvents once started and on each later enable, and unsubscribes through
	/// RemoveEvents when disabled or destroyed; the two always come in pairs.
	/// </summary>
	public class WelrinorEventsBehaviour : MonoBehaviour
	{
		bool started;
		bool added;

		protected virtual void Start()
		{
			started = true;
			SetEvents(true);
		}

		void OnEnable()
		{
			SetEvents(started);
		}

		void OnDisable()
		{
			SetEvents(false);
		}

		void OnDestroy()
		{
			SetEvents(false);
		}

		protected virtual void AddEvents()
		{
		}

		protected virtual void RemoveEvents()
		{
		}

		void SetEvents(bool on)
		{
			if (on == added)
				return;
			added = on;
			if (on)
				AddEvents();
			else
				RemoveEvents();
		}
	}
}
