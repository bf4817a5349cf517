/*
 * Builds a line mesh for a grid: 50 lines along z and 50 along x, one unit apart from -20.5, each
 * 100 units long. It also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridHexaGenerator : MonoBehaviour {

	Mesh mesh;
	Vector3[] vs;
	int[] inds;
	int numberLines = 100;
	void Start () {
		mesh = new Mesh();
		vs = new Vector3[2 * numberLines];
		inds = new int[2 * numberLines];

		float x = -20.5f;
		// Each line takes two vertices, so the 100 slots of this first half hold 50 lines; the
		// second loop fills slots 100 to 199.
		for(int i = 0; i < numberLines; i += 2)
		{
			vs[i] = new Vector3(x,0,-50);
			vs[i+1] = new Vector3(x,0,50);
			inds[i] = i;
			inds[i+1] = i+1;
			x++;
		}

		x = -20.5f;
		for(int i = numberLines; i < 2 * numberLines; i += 2)
		{
			vs[i] = new Vector3(50,0,x);
			vs[i+1] = new Vector3(-50,0,x);
			inds[i] = i;
			inds[i+1] = i+1;
			x = 1+x;
		}
		

		mesh.vertices = vs;
		mesh.SetIndices(inds, MeshTopology.Lines,0);
		mesh.Optimize();
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
