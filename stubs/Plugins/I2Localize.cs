// Stand-in for I2 Localization's Localize component. One language is known, in which a term reads
// as itself: SetTerm writes the term into the UILabel or TextMesh on the same GameObject.
using UnityEngine;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		public void SetTerm (string primary, string secondary = null)
		{
			UILabel label = GetComponent<UILabel> ();
			if (label != null) {
				label.text = primary;
				return;
			}
			TextMesh mesh = GetComponent<TextMesh> ();
			if (mesh != null)
				mesh.text = primary;
		}
	}
}
