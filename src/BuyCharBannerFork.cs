/*
 * Fork rule that sends the player to its NextView when they lack at least one of the twelve
 * characters, have enough currency for one, and have played more than one game.
 */
using UnityEngine;

public class BuyCharBannerFork : ViewForkOption
{

    int charactersPrice;

    void OnEnable()
    {
        // The price is read on each enable from index 1 of ShopView's charactersPrice, so a
        // ShopView must be in the scene at that time.
        charactersPrice = FindObjectOfType<ShopView>().charactersPrice[1];
    }

    public override bool EvaluateFork()
    {
        // Si no tiene todos y tiene monedas para comprar y gano mas de 1 partidas
        if (GameDataSingleton.GetInstance.HaveCharacter00 == 0
          || GameDataSingleton.GetInstance.HaveCharacter01 == 0
          || GameDataSingleton.GetInstance.HaveCharacter02 == 0
          || GameDataSingleton.GetInstance.HaveCharacter03 == 0
          || GameDataSingleton.GetInstance.HaveCharacter04 == 0
          || GameDataSingleton.GetInstance.HaveCharacter05 == 0
          || GameDataSingleton.GetInstance.HaveCharacter06 == 0
          || GameDataSingleton.GetInstance.HaveCharacter07 == 0
          || GameDataSingleton.GetInstance.HaveCharacter08 == 0
          || GameDataSingleton.GetInstance.HaveCharacter09 == 0
          || GameDataSingleton.GetInstance.HaveCharacter10 == 0
          || GameDataSingleton.GetInstance.HaveCharacter11 == 0)
        {
            // Currency equal to the price passes, and TotalGamesPlayed > 1 means at least two
            // games played.
            if (GameDataSingleton.GetInstance.TotalCurrency >= charactersPrice && GameDataSingleton.GetInstance.TotalGamesPlayed > 1)
            {
                return true;
            }
        }

        return false;
    }

}
