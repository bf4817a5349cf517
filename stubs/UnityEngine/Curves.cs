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

	public enum WrapMode { Clamp = 1, Loop = 2, PingPong = 4 }

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] curveKeys;
		public WrapMode preWrapMode = WrapMode.Clamp, postWrapMode = WrapMode.Clamp;

		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { curveKeys = (Keyframe[])keys.Clone(); Array.Sort(curveKeys, (a, b) => a.time.CompareTo(b.time)); }

		// Hermite between the keys with flat tangents, as keys of a time and a value have. Before
		// the first key and after the last, the wrap mode of that side: the end value (Clamp), the
		// keys again (Loop), or the keys forth and back (PingPong).
		public float Evaluate(float t)
		{
			Keyframe[] k = curveKeys;
			if (k.Length == 0)
				return 0f;
			float start = k[0].time, length = k[k.Length - 1].time - start;
			WrapMode mode = t < start ? preWrapMode : postWrapMode;
			if (length > 0f && mode != WrapMode.Clamp && (t < start || t > start + length))
			{
				float period = mode == WrapMode.Loop ? length : 2f * length;
				float p = (t - start) % period;
				if (p < 0f)
					p += period;
				t = start + (p > length ? period - p : p);
			}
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
