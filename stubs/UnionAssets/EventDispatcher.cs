// Stand-in for UnionAssets.FLE's EventDispatcher: a MonoBehaviour that dispatches named events to its listeners.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction();
	public delegate void DataEventHandlerFunction(CEvent e);

	public class CEvent
	{
		public readonly string name;
		public readonly object data;
		public readonly EventDispatcher dispatcher;

		public CEvent(string name, object data, EventDispatcher dispatcher)
		{
			this.name = name;
			this.data = data;
			this.dispatcher = dispatcher;
		}
	}

	public class EventDispatcher : MonoBehaviour
	{
		readonly Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();
		readonly Dictionary<string, List<DataEventHandlerFunction>> dataListeners = new Dictionary<string, List<DataEventHandlerFunction>>();

		public void addEventListener(string eventName, EventHandlerFunction handler) { Get(listeners, eventName).Add(handler); }
		public void addEventListener(string eventName, DataEventHandlerFunction handler) { Get(dataListeners, eventName).Add(handler); }
		public void removeEventListener(string eventName, EventHandlerFunction handler) { Get(listeners, eventName).Remove(handler); }
		public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Get(dataListeners, eventName).Remove(handler); }

		public void dispatch(string eventName, object data = null)
		{
			foreach (EventHandlerFunction handler in Get(listeners, eventName).ToArray())
				handler();
			CEvent e = new CEvent(eventName, data, this);
			foreach (DataEventHandlerFunction handler in Get(dataListeners, eventName).ToArray())
				handler(e);
		}

		static List<T> Get<T>(Dictionary<string, List<T>> all, string eventName)
		{
			List<T> list;
			if (!all.TryGetValue(eventName, out list))
				all[eventName] = list = new List<T>();
			return list;
		}
	}
}
