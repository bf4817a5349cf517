// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the way from a component to its
// object, enabled state, coroutines and Invoke.
using System.Collections;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		// Called once the component is on its object.
		internal virtual void Added() { }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true, awoken, on;

		// Off: no OnEnable, Start or Update; its coroutines go on.
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				Host.Wake(this);
			}
		}

		// Awake, OnEnable or OnDisable for this component.
		internal virtual void Message(string name) { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void Message(string name) { Host.Call(this, name); }

		// Runs to its first yield at once; nothing on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Run(routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			if (destroyed || !gameObject.activeInHierarchy)
				return null;
			return Run(Host.Call(this, methodName) as IEnumerator);
		}

		Coroutine Run(IEnumerator routine)
		{
			if (routine == null || destroyed || !gameObject.activeInHierarchy)
				return null;
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(co);
			Host.Advance(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, co => co.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, co => co == routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { Host.InvokeLater(this, methodName, time); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal double until;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
