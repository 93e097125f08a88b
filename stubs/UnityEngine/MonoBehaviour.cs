// Stand-in for UnityEngine.MonoBehaviour (engine not available here): Unity messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal void CallMessage(string method)
		{
			MethodInfo m = Messages.Find(GetType(), method, null);
			if (m == null) return;
			try { Messages.Call(this, m, null); }
			catch (Exception e) { Engine.Report(e); }
		}

		internal override void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.behaviours.Add(this);
				CallMessage("Awake");
				if (destroyed || destroyPending || !gameObjectValue.activeInHierarchy) return;
			}
			if (enabledValue && !enabledState)
			{
				enabledState = true;
				CallMessage("OnEnable");
			}
		}

		internal override void DisableBehaviour()
		{
			if (!enabledState) return;
			enabledState = false;
			CallMessage("OnDisable");
		}

		internal override void Deactivate()
		{
			DisableBehaviour();
			StopAllCoroutines();
		}

		internal override void OnDestroyed()
		{
			if (awoken) CallMessage("OnDestroy");
			Engine.behaviours.Remove(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// A null routine throws ArgumentNullException here, while Unity throws
			// NullReferenceException, so a catch for one misses the other.
			if (routine == null) throw new ArgumentNullException("routine");
			if (!gameObjectValue.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.Where(c => c.root == routine).ToList()) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) c.Stop(); }
	}

	public class YieldInstruction { }

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}

	/// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal bool atEndOfFrame;
		float resumeAt = float.MinValue;
		int resumeFrame;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done || atEndOfFrame != endOfFrame) return false;
			if (waitFor != null && !waitFor.done) return false;
			return Time.frameCount >= resumeFrame && Time.time >= resumeAt;
		}

		internal void Step()
		{
			waitFor = null;
			atEndOfFrame = false;
			resumeAt = float.MinValue;
			resumeFrame = Time.frameCount + 1;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Stop(); Engine.Report(e); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is Coroutine) { waitFor = (Coroutine)y; return; }
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { resumeAt = Time.time + ((WaitForSeconds)y).seconds; return; }
				if (y is WaitForEndOfFrame) { atEndOfFrame = true; resumeFrame = Time.frameCount; return; }
				return;
			}
		}
	}
}
