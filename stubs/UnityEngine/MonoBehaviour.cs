// Stand-in for the Unity 4 engine (UnityEngine): MonoBehaviour (messages by reflection), coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool flag_started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo FindMethod(Type type, string name) {
			Dictionary<string, MethodInfo> d;
			if (!methods.TryGetValue(type, out d)) methods[type] = d = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (d.TryGetValue(name, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && (m == null || mi.GetParameters().Length < m.GetParameters().Length)) m = mi;
			d[name] = m;
			return m;
		}
		internal bool HasMessage(string name) { return FindMethod(GetType(), name) != null; }
		internal object Call(string name) {
			MethodInfo m = FindMethod(GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return null;
			object r = Engine.Guard(this, name, () => m.Invoke(this, null));
			if (r is IEnumerator && flag_on) StartCoroutine((IEnumerator)r);
			return r;
		}
		internal override void EngineAwake() { Call("Awake"); }
		internal override void EngineEnable() { Call("OnEnable"); }
		internal override void EngineDisable() {
			Call("OnDisable");
			if (!go.activeInHierarchy) StopAllCoroutines();
		}
		internal override void EngineDestroy() { Call("OnDestroy"); }

		/// <summary>
		/// This stub starts the routine and runs its first step even when the game object is
		/// inactive, while Unity refuses to start a coroutine on an inactive object and logs an
		/// error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine, null);
			coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName, object value) {
			// An unknown method name makes FindMethod return null, so Invoke throws
			// NullReferenceException here. Unity logs an error that the coroutine couldn't be
			// started instead.
			Coroutine c = new Coroutine(this, (IEnumerator)FindMethod(GetType(), methodName).Invoke(this, new object[] { value }), methodName);
			coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in coroutines.ToArray()) if (c.str_method == methodName) c.Stop();
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }


	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float f_seconds;
		public WaitForSeconds(float seconds) { f_seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string str_method;
		internal bool flag_done;
		internal int n_frame = -1;
		Func<bool> ready;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method) {
			this.owner = owner;
			str_method = method;
			if (routine != null) stack.Push(routine);
			else flag_done = true;
		}
		internal void Stop() { flag_done = true; stack.Clear(); owner.coroutines.Remove(this); }
		internal bool Ready() { return n_frame != Engine.FrameCount && (ready == null || ready()); }

		internal void Step() {
			ready = null;
			n_frame = Engine.FrameCount;
			while (!flag_done) {
				if (owner.flag_destroyed) { Stop(); return; }
				IEnumerator top = stack.Peek();
				bool more = false;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.Report(owner, "coroutine", e); Stop(); return; }
				if (flag_done) return;
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { float until = Time.time + ((WaitForSeconds)y).f_seconds; ready = () => Time.time >= until; }
				else if (y is Coroutine) { Coroutine c = (Coroutine)y; ready = () => c.flag_done; }
				else if (y is WWW) { WWW w = (WWW)y; ready = () => w.isDone; }
				else if (y is AsyncOperation) { AsyncOperation a = (AsyncOperation)y; ready = () => a.isDone; }
				return;
			}
		}
	}
}
