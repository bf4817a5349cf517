/*
 * Places an object on an isometric grid every frame, starting from the local position it had at
 * Start. Grid cell (x, y) plus offsets moves it along two 30-degree screen diagonals, and height
 * and z are added on top.
 */
using UnityEngine;

public class RecollocateObstacles : MonoBehaviour {

	public int x;
     public int y;
     public float height;
     public float z;
     public float width;
     public float offsetx;
     public float offsety;

     private float TANPI6;
     private Vector3 initialPos;

     void Start()
     {
          initialPos = transform.localPosition;
          TANPI6 = Mathf.Tan(Mathf.PI/6);
     }
	void Update () {

          transform.localPosition = initialPos;
		// TANPI6 is tan 30° ≈ 0.577. Each step in x or y lowers the object by width * 0.577, so
		// its height depends on x + y alone, the same value InWhichLine returns.
		transform.localPosition += (x+offsetx)*width*new Vector3(-1,-TANPI6,0);
          transform.localPosition += (-(y+offsety))*width*new Vector3(-1,TANPI6,0);
          transform.localPosition += height*new Vector3(0,1,0);
          transform.localPosition += z*transform.forward;
	}

     public int InWhichLine()
     {
          return this.x+this.y;
          
     }
}
