/*
 * Packs up to four colour keys of a chosen gradient into a 4x4 matrix, four floats per key (red,
 * green, blue, key time), and passes it to the material's "_colall" shader property. Gradient 0 is
 * applied on Awake.
 */
using UnityEngine;

public class GradientBackground : MonoBehaviour {
	public Gradient[] colorGradients;
	
	void Awake () 
	{
		BuildColorGradient (0);
	}

	public void BuildColorGradient(int k)
	{
		if(colorGradients.Length > 0){
			Matrix4x4 Mat = new Matrix4x4();
			int ind = 0;
			
			// The ind < 16 limit keeps at most four keys, because each key takes four slots.
			for (int i = 0; i < colorGradients[k].colorKeys.Length && ind < 16; i++)
			{
				GradientColorKey gck = colorGradients[k].colorKeys[i];
				Mat[ind]     = gck.color.r;
				Mat[ind + 1] = gck.color.g;
				Mat[ind + 2] = gck.color.b;
				Mat[ind + 3] = gck.time;
				ind += 4;
			}
			
			// Unused slots repeat the last key, so a gradient with two keys fills slots 8 to 15
			// with copies of its second key.
			if (colorGradients[k].colorKeys.Length < 16)
			{
				for (; ind < 16; ind += 4)
				{
					GradientColorKey gck = colorGradients[k].colorKeys[colorGradients[k].colorKeys.Length - 1];
					Mat[ind]     = gck.color.r;
					Mat[ind + 1] = gck.color.g;
					Mat[ind + 2] = gck.color.b;
					Mat[ind + 3] = gck.time;
				}
			}
			
			// Accessing .material gives this renderer its own material instance, so other objects
			// sharing the material keep their colours.
			GetComponent<MeshRenderer>().material.SetMatrix("_colall", Mat);
		}
	}
	

	
}
