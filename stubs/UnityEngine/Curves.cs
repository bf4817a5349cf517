// Stand-in for Unity's AnimationCurve, Keyframe, Gradient and its keys.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] curveKeys;

		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { curveKeys = (Keyframe[])keys.Clone(); Array.Sort(curveKeys, (a, b) => a.time.CompareTo(b.time)); }

		// Hermite between the keys with flat tangents, as keys of a time and a value have; the end
		// values outside them.
		public float Evaluate(float t)
		{
			Keyframe[] k = curveKeys;
			if (k.Length == 0)
				return 0f;
			if (t <= k[0].time)
				return k[0].value;
			if (t >= k[k.Length - 1].time)
				return k[k.Length - 1].value;
			int i = 1;
			while (k[i].time < t)
				i++;
			Keyframe a = k[i - 1], b = k[i];
			float dt = b.time - a.time, u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
			return (2 * u3 - 3 * u2 + 1) * a.value + (-2 * u3 + 3 * u2) * b.value;
		}
	}

	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public GradientAlphaKey(float alpha, float time) { }
	}

	// A new gradient is white from end to end.
	[Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
		}
	}
}
