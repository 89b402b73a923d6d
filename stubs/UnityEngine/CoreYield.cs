// Stand-in for Unity's coroutine types (engine stand-in): YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// AsyncOperation and Coroutine, which the frame loop in Engine steps.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		object wait;
		double until;
		int frame;
		bool endOfFrame;
		Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready(bool endOfFramePass)
		{
			if (done)
				return false;
			if (endOfFrame || endOfFramePass)
				return endOfFrame && endOfFramePass && Engine.frameCount >= frame;
			if (Engine.frameCount < frame)
				return false;
			switch (wait)
			{
			case WaitForSeconds _: return Engine.time >= until - 1e-5;
			case Coroutine c: return c.done;
			case WWW w: return w.WaitDone();
			case AsyncOperation a: return a.isDone;
			default: return true;
			}
		}

		internal void Step()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
				done = true;
			}
			if (done)
			{
				if (waiter != null && !waiter.done && waiter.wait == this)
					waiter.Step();
				return;
			}
			wait = routine.Current;
			endOfFrame = wait is WaitForEndOfFrame;
			frame = Engine.frameCount + (endOfFrame && !Engine.inEndOfFrame ? 0 : 1);
			if (wait is WaitForSeconds s)
				until = Engine.time + s.seconds;
			if (wait is IEnumerator e)
				wait = owner.StartCoroutine(e);
			if (wait is Coroutine c)
				c.waiter = this;
		}
	}
}
