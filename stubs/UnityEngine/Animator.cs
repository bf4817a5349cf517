// Stand-in for Unity's Animator: a trigger plays the clip the scene gave it (Host.SetAnimatorClip),
// and each of the clip's animation events is sent with SendMessage to the object at its time.
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		internal class Clip
		{
			public float length;
			public List<(float time, string function)> events;
		}

		internal Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		Clip playing;
		double at;
		int next;

		internal override void Added() { Host.animators.Add(this); }

		// A trigger without a clip does nothing; one with a clip replaces the playing one.
		public void SetTrigger(string name)
		{
			Clip clip;
			if (!clips.TryGetValue(name, out clip))
				return;
			playing = clip;
			at = 0;
			next = 0;
		}

		// Switched off, it goes back to its start.
		internal override void Message(string name)
		{
			if (name == "OnDisable")
				playing = null;
		}

		// One frame of the playing clip.
		internal void Advance()
		{
			if (playing == null || destroyed || !on)
				return;
			at += Time.deltaTime;
			while (playing != null && next < playing.events.Count && playing.events[next].time <= at + 1e-6)
				gameObject.SendMessage(playing.events[next++].function);
			if (playing != null && next >= playing.events.Count && at >= playing.length)
				playing = null;
		}
	}
}
