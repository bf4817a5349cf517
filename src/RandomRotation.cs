/*
 * Sways the object around its local z axis by up to 3 degrees along a sine wave for as long as it
 * is enabled, each object at its own random speed. With mirror set, it is first turned 180 degrees
 * about y.
 */
using UnityEngine;
using System.Collections;

public class RandomRotation : MonoBehaviour {

     public bool mirror;

	// Use this for initialization
	void OnEnable () {
          StartCoroutine(MovementCoroutine());
	}

     void OnDisable()
     {
          StopAllCoroutines();
     }


     IEnumerator MovementCoroutine()
     {
          float time = 0;
          // The angular speed is a random value in [1, 4) halved, giving 0.5 to 2 radians per
          // second, so one sway cycle takes about 3 to 12.6 seconds.
          float r = UnityEngine.Random.Range(1f,4);
          r /= 2f;
          while(true)
          {
               // The rotation is reset every frame, so each Rotate call sets an absolute pose
               // rather than adding to the last one.
               transform.localRotation = Quaternion.identity;
               float rot = 3*Mathf.Sin(r*time);

               if(mirror)
               {
                    transform.Rotate(new Vector3(0,180,0),Space.Self);
                    transform.Rotate(new Vector3(0,0,rot),Space.Self);
               }
               else
                    transform.Rotate(new Vector3(0,0,rot),Space.Self);

               time += Time.deltaTime;
               yield return null;
          }
     }
}
