/*
 * Fork rule that picks its NextView whenever the scene's FreeGiftManager says a free gift can be
 * given.
 */
using UnityEngine;

public class GiftBannerFork : ViewForkOption {

    FreeGiftManager freeGiftMan;

    void Awake()
    {
        // Looked up once in Awake, so the FreeGiftManager must already be in the scene.
        freeGiftMan = FindObjectOfType<FreeGiftManager>();
    }
    public override bool EvaluateFork()
    {
        return freeGiftMan.CanGiveAFreeGift();
    }
}
