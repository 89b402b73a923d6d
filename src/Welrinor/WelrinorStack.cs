/*
 * A list-backed last-in-first-out stack whose top is the end of the list. Pop and Peek return
 * default(T) when it is empty instead of throwing, and Remove deletes the first match from any
 * depth.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Welrinor {
	public class WelrinorStack<T>
	{
		List<T> items = new List<T>();

		public WelrinorStack ()
		{
		}

		public void Push(T item) {
			items.Add (item);
		}

		public T Pop() {
			if (!IsEmpty ()) {
				T item = items [items.Count - 1];
				items.RemoveAt (items.Count - 1);
				return item;
			}
			return default(T);
		}

		public T Peek() {
			if (!IsEmpty ()) {
				return items [items.Count - 1];
			}
			return default(T);
		}

		public void Remove(T item) {
			items.Remove (item);
		}

		public bool IsEmpty() {
			return items.Count == 0;
		}

		public int Size() {
			return items.Count;
		}

		public bool Contains(T item) {
			return items.Contains (item);
		}
	}
}
