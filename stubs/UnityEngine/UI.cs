// Stand-in for Unity's UI pieces the game touches: RawImage and AspectRatioFitter
// (UnityEngine.UI) and EventSystem (UnityEngine.EventSystems).
namespace UnityEngine.UI
{
	public class RawImage : MonoBehaviour
	{
		public Texture texture { get; set; }
		public Texture mainTexture { get { return texture; } }
	}

	public class AspectRatioFitter : MonoBehaviour
	{
		public enum AspectMode { None, EnvelopeParent = 4 }

		public AspectMode aspectMode { get; set; }
		public float aspectRatio { get; set; } = 1f;
	}
}

namespace UnityEngine.EventSystems
{
	// The enabled one is current. Unity's own interface has no objects here: the pointer is over none.
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		void OnEnable() { current = this; }

		void OnDisable()
		{
			if (current == this)
				current = null;
		}

		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}
