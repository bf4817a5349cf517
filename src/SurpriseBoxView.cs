/*
 * Shows a surprise-box reward that is either a free character or a random coin amount. On enable,
 * GrantCharacter picks the kind from FreeGiftIndex: at 0 it shows a character, and otherwise
 * CalculateAmountOfFreeCoins rolls and shows an amount. AddCoins, called later, applies whatever
 * was chosen at enable time, advances FreeGiftIndex and saves. For coins it also starts a
 * coroutine that counts the total label up while a loop sound plays. OnDisable stops that
 * coroutine, restores the label and removes any loop sound.
 */
using UnityEngine;
using System.Collections;
using System;

public class SurpriseBoxView : View
{
    public UILabel totalCoins;

    SurpriseBoxInput inputController;

    public UILabel amountOfCoinsLabel;
    /// <summary>
    /// Parallel to probFreeCoins: the index picked from the thresholds there selects the amount
    /// here.
    /// </summary>
    public int[] amountOfFreeCoins;
    public int[] probFreeCoins;
    /// <summary>
    /// Set by the roll at enable time and read by AddCoins, so a coin grant relies on an enable
    /// that rolled coins.
    /// </summary>
    int amountSelected;

    [Header("Audio de adquirir monedas")]
    public AudioClip grantCoinsInitAClip;
    public AudioClip grantCoinsLoopAClip;
    /// <summary>
    /// The looping coin sound returned by audioManager.Play. The count-up coroutine sets it, and it
    /// is destroyed there or in OnDisable.
    /// </summary>
    AudioSource loopCoins;

    [Space(20)]
    public int freeCharIndex;
    public UISprite characterSprite;
    public UISprite coinSprite;
    public UILabel charName;
    /// <summary>
    /// Written by GrantCharacter on each enable; AddCoins branches on it.
    /// </summary>
    bool grantingChar;

    Notification OnCharacterSelected;


    protected override void Awake()
    {
        base.Awake();

        // Created once here and posted again on every character grant.
        OnCharacterSelected = new Notification(NotificationTypes.oncharacterselected);

        inputController = GetComponent<SurpriseBoxInput>();
        amountSelected = 0;
    }
    public override void OnDisable()
    {
        base.OnDisable();
        // Turns off SurpriseBoxInput while hidden; OnEnable turns it back on.
        inputController.enabled = false;

        // Shows the stored total, because a count-up stopped partway would otherwise leave a lower
        // number on the label.
        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();

       
        if (loopCoins != null)
        {
            loopCoins.volume = 0.5f;
            DestroyImmediate(loopCoins.gameObject);
        }


        // Asegura que no haya corrutinas corriendo.
        StopAllCoroutines();
    }
    public override void OnEnable()
    {
        base.OnEnable();
        inputController.enabled = true;

        // GrantCharacter also switches the sprites and labels. Coins are rolled only when no
        // character is given, so otherwise amountSelected keeps its earlier value.
        if (!GrantCharacter()) // Muestra si le da un char o monedas
        {
           
            CalculateAmountOfFreeCoins();
        }

        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();
    }

    bool GrantCharacter()
    {
        // AddCoins increments FreeGiftIndex on every gift, so only the first gift ever is a
        // character.
        if (GameDataSingleton.GetInstance.FreeGiftIndex == 0)
        {
            grantingChar = true;

            amountOfCoinsLabel.text = string.Empty;
            coinSprite.enabled = false;
            characterSprite.enabled = true;
            charName.enabled = true;

            return true;
        }

        charName.enabled = false;

        grantingChar = false;
        characterSprite.enabled = false;
        coinSprite.enabled = true;
        return false;
    }
    void CalculateAmountOfFreeCoins()
    {

        // prob is 0 to 99. probFreeCoins is read as ascending thresholds, and index i is picked
        // when prob is at least entry i and below entry i+1. With {0,50,80,100}, a roll of 50
        // or 60 picks 1.
        int prob = UnityEngine.Random.Range(0, 100);

        amountSelected = -1;

        // The loop ends one short of the last entry so that probFreeCoins[i + 1] stays inside the
        // array.
        for (int i = 0; i < (probFreeCoins.Length - 1); i++)
        {

            if (prob >= probFreeCoins[i] && prob < probFreeCoins[i + 1])
            {
                amountSelected = i;
                break;
            }
        }

        // A roll at or above the last threshold (or below the first) takes the last index.
        // amountOfFreeCoins therefore needs at least probFreeCoins.Length entries.
        if (amountSelected == -1)
        {
            amountSelected = probFreeCoins.Length - 1;
        }

        amountOfCoinsLabel.text = amountOfFreeCoins[amountSelected].ToString();
    }

    #region Coins GUI management
    /// <summary>
    /// Called after TotalCurrency has already been raised, so it starts at the total minus the
    /// grant and eases toward the total. Each frame, Lerp covers 3 × deltaTime of the remaining
    /// gap, about 5% at 60 fps: a gap of 100 becomes 95, then 90.25, and so on. The loop stops once
    /// the gap is 1 or less, and then the exact total is shown.
    /// </summary>
    IEnumerator AddCoinsToGUI(int coinsAmount)
    {
        float finishCoins = GameDataSingleton.GetInstance.TotalCurrency;
        float startCoins = finishCoins - coinsAmount;

        GameDataSingleton.GetInstance.audioManager.Play(grantCoinsInitAClip, Vector2.zero, false);
        loopCoins = null;

        while (startCoins + 1 < GameDataSingleton.GetInstance.TotalCurrency)
        {


            // The loop sound starts only if at least one step is needed. For a grant of 1 or less
            // the loop body never runs, and only the initial clip plays.
            if (loopCoins == null)
            {
                loopCoins = GameDataSingleton.GetInstance.audioManager.Play(grantCoinsLoopAClip, Vector2.zero, true);
            }


            startCoins = Mathf.Lerp(startCoins, finishCoins, Time.deltaTime * 3f);
            totalCoins.text = ((int)(startCoins)).ToString();
            // Waits to the end of each frame, so the label takes one step per rendered frame.
            yield return new WaitForEndOfFrame();
        }

        totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString();

        if (loopCoins != null)
        {
            loopCoins.volume = 0.5f;
            // Lowers the volume, then destroys the sound object 0.2 seconds later instead of at
            // once.
            DestroyObject(loopCoins.gameObject, 0.2f);
        }
    }
    #endregion

    public void AddCoins()
    {
        // Advanced before the branch, so from the second gift on GrantCharacter returns false.
        GameDataSingleton.GetInstance.FreeGiftIndex++;

        if (grantingChar)
        {
            switch (freeCharIndex)
            {
                case 1:
                    GameDataSingleton.GetInstance.Char01InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter01 = 1;
                    break;

                case 2:
                    GameDataSingleton.GetInstance.Char02InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter02 = 1;
                    break;

                case 3:
                    GameDataSingleton.GetInstance.Char03InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter03 = 1;
                    break;

                case 4:
                    GameDataSingleton.GetInstance.Char04InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter04 = 1;
                    break;
                case 5:
                    GameDataSingleton.GetInstance.Char05InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter05 = 1;
                    break;
                case 6:
                    GameDataSingleton.GetInstance.Char06InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter06 = 1;
                    break;
                case 7:
                    GameDataSingleton.GetInstance.Char07InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter07 = 1;
                    break;
                case 8:
                    GameDataSingleton.GetInstance.Char08InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter08 = 1;
                    break;
                case 9:
                    GameDataSingleton.GetInstance.Char09InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter09 = 1;
                    break;
                case 10:
                    GameDataSingleton.GetInstance.Char10InGamePurchased = 1;
                    GameDataSingleton.GetInstance.HaveCharacter10 = 1;
                    break;
                case 11:
                   GameDataSingleton.GetInstance.Char11InGamePurchased = 1;
                   GameDataSingleton.GetInstance.HaveCharacter11 = 1;
                   break;
            }

            // Makes the granted character the selected one and posts oncharacterselected so
            // listeners can react.
            GameDataSingleton.GetInstance.SelectedCharacter = freeCharIndex;

            NotificationCenter.defaultCenter.postNotification(OnCharacterSelected);


        }
        else
        {
            // Currency is raised before the coroutine starts, because AddCoinsToGUI reads the new
            // total as its end point.
            GameDataSingleton.GetInstance.TotalCurrency += amountOfFreeCoins[amountSelected];
            StartCoroutine(AddCoinsToGUI(amountOfFreeCoins[amountSelected]));
        }

        // A single save covers both branches, after FreeGiftIndex and the reward are both set.
        GameDataSingleton.GetInstance.SaveData();
    }
}
