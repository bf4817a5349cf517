/*
 * Forwards an animation event to the gacha view's OtherElementsAnimation.
 */
using UnityEngine;

public class GifEvents : MonoBehaviour {

	public GachaView gacha;
	
	public void AnimationEvent(){
		gacha.OtherElementsAnimation();
	}
}
