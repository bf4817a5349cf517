/*
 * Runs a gacha roulette strip. StartRoulette gives each slot in transforms, in turn, a weighted
 * random sprite and slides and scales it across with StartSingleElement, waiting waitTime /
 * timeScaling between slots. StopRoulette starts DecreaseTimeScale, which lowers the shared
 * timeScaling and so slows both the spawning and the sliding. Once timeScaling falls below 0.55,
 * the loop shows sprite distributionSprites[0] in the current slot and hands it to
 * StartLastElement. StartLastElement brakes further, then calls gacha.GetGemsFromRoulette(10) and
 * stops every coroutine.
 */
using UnityEngine;
using System.Collections;

public class RouletteScript : MonoBehaviour {

	public Transform[] transforms;
     public Sprite[] sprites;
     public float waitTime;
     public AnimationCurve anim;
     public AnimationCurve scaleAnim;
     public float animTime;
     public float inixpos;
     public float endxpos;
     public Vector3 smallscale;
     public Vector3 bigscale;
     [Range(0.03f,1)]
     public float timeScaling;
     public float decreasingTimeScaling;

     public GachaView gacha;
     /// <summary>
     /// Weighted draw table: sprite 0 comes up 2 times in 12, sprite 1 6 times in 12 and sprite 2 4
     /// times in 12.
     /// </summary>
     int[] distributionSprites = new int[]{0,0,1,1,1,1,1,1,2,2,2,2};
     Coroutine decreaseCor;
     void OnEnable()
     {
          for(int  i = 0; i < transforms.Length; i++)
          {
               // Parks every slot far off to the side until it is animated.
               transforms[i].position = new Vector3(10000,0,0);
          }
          // A finished run leaves timeScaling close to 0, so it is reset before each new run.
          timeScaling = 1;
          StartCoroutine(StartRoulette());
     }

     void OnDisable()
     {
          StopAllCoroutines();
     }

     public void StopRoulette()
     {
          decreaseCor = StartCoroutine(DecreaseTimeScale());
     }

	IEnumerator StartRoulette()
	{
          int k = 0;
          bool noStopThis = true;
		while(noStopThis)
		{
               // Only DecreaseTimeScale brings timeScaling below 0.55, so this branch needs
               // StopRoulette to have been called, which also makes decreaseCor valid to stop.
               if(timeScaling < 0.55f)
               {
                    noStopThis = false;
                    int r = distributionSprites[0];
                    transforms[k].GetChild(0).GetComponent<UI2DSprite>().sprite2D = sprites[r];
                    StopCoroutine(decreaseCor);
                    StartCoroutine(StartLastElement(transforms[k]));
                    yield return new WaitForSeconds(waitTime/(timeScaling*1));
                    k++;
                    k %= transforms.Length;
                    // After the final slot, one more slot with sprite index
                    // distributionSprites[11] slides in behind it, and then the loop ends.
                    r = distributionSprites[11];
                    transforms[k].GetChild(0).GetComponent<UI2DSprite>().sprite2D = sprites[r];
                    StartCoroutine(StartSingleElement(transforms[k]));
               }
               else
               {
                    int r = UnityEngine.Random.Range(0,distributionSprites.Length);
                    r = distributionSprites[r];
                    transforms[k].GetChild(0).GetComponent<UI2DSprite>().sprite2D = sprites[r];
                    StartCoroutine(StartSingleElement(transforms[k]));
                    k++;
                    k %= transforms.Length;
                    yield return new WaitForSeconds(waitTime/timeScaling);
               }
          }
          

	}

     IEnumerator StartSingleElement(Transform t)
     {
          float time = 0;
          while(time < animTime)
          {
               Vector3 pos = t.localPosition;
               pos.x = inixpos*(1-anim.Evaluate(time/animTime)) + endxpos*anim.Evaluate(time/animTime);
               t.localPosition = pos;
               t.localScale = smallscale*(1-scaleAnim.Evaluate(time/animTime)) + bigscale*scaleAnim.Evaluate(time/animTime);
               // Animation time moves at timeScaling per real second; at 0.5 the slide takes twice
               // animTime.
               time += timeScaling*Time.deltaTime;
               yield return null;
          }
     }

     IEnumerator StartLastElement(Transform t)
     {
          float time = 0;
          float initialTimeScaling = timeScaling;
          while(time < animTime/2f)
          {
               Vector3 pos = t.localPosition;
               pos.x = inixpos*(1-anim.Evaluate(time/animTime)) + endxpos*anim.Evaluate(time/animTime);
               t.localPosition = pos;
               t.localScale = smallscale*(1-scaleAnim.Evaluate(time/animTime)) + bigscale*scaleAnim.Evaluate(time/animTime);
               // Braking runs over the first half of the curve. For example, starting from 0.5,
               // timeScaling is 0.5 * (1 - 0.4975) ≈ 0.25 at a quarter of animTime and ≈ 0.0025 at
               // half. The loop still ends because time keeps advancing by a small positive step.
               timeScaling = initialTimeScaling*(1-1.99f*time/animTime);
               time += timeScaling*Time.deltaTime;
               yield return null;
          }
          gacha.GetGemsFromRoulette(10);
          // Also halts the follower slot and any slide still running, so the strip freezes where
          // it stands.
          StopAllCoroutines();
     }

     IEnumerator DecreaseTimeScale()
     {
          while(timeScaling > 0)
          {
               // Lowers timeScaling by decreasingTimeScaling per second and clamps it at 0, which
               // ends the loop.
               timeScaling -= decreasingTimeScaling*Time.deltaTime;
               if(timeScaling < 0)
                    timeScaling = 0;
               yield return null;
          }

     }
}
