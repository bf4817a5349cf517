// Stand-in for NGUI's EventDelegate: a method of a behaviour, named as the inspector names it,
// called by reflection with the values of its parameters.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public class Parameter
	{
		public object value;
	}

	MonoBehaviour target;
	MethodInfo method;
	public Parameter[] parameters;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		for (System.Type t = target.GetType (); t != null && method == null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (method == null && m.Name == methodName)
					method = m;
		// Here a name with no matching method throws, while NGUI's constructor only stores the
		// target and the name.
		if (method == null)
			throw new System.MissingMethodException (target.GetType ().Name, methodName);
		parameters = new Parameter[method.GetParameters ().Length];
		for (int i = 0; i < parameters.Length; i++)
			parameters [i] = new Parameter ();
	}

	public void Execute ()
	{
		if (target == null)
			return;
		object[] args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++)
			args [i] = parameters [i].value;
		method.Invoke (target, args);
	}

	public static void Execute (List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
			list [i].Execute ();
	}
}
