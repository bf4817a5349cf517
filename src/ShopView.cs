/*
 * Runs the character shop screen. It follows the character slot that GameDataSingleton has in
 * focus, shows a play button for owned slots or coin and store purchase buttons for locked ones,
 * and keeps silhouettes, the gem label and the unlock-all and remove-ads buttons in step with the
 * ownership flags. Coin purchases deduct gems here; store purchases go through the bridge on iOS
 * or Android and apply at once on other platforms. Every ownership change is followed by a UI
 * refresh and SaveData. Slots run 0 to 11 and each per-slot flag is reached through a switch, so a
 * new slot needs a case in each switch.
 */
using UnityEngine;

public class ShopView : View 
{
    [Header("Propiedades de DropDownView")]
    public UILabel currentGemsLabel;

    [Header("Precio de los personajes")]
    public int[] charactersPrice;
    public UILabel charactersMoneyPrice;
    /// <summary>
    /// Local copy of GameDataSingleton.FocusedCharacter; Update compares the two each frame and
    /// refreshes the buttons only when they differ.
    /// </summary>
    private int focusedChar;

    [Header("Sprite negro de los personajes")]
    public UI2DSprite[] charactersBlackSprite;

    [Header("Botones de las compras")]
    public UIButton playButton;

    public UIButton coinPurchaseButton;
    public UILabel coinPurchaseLabel;
    /// <summary>
    /// Resting color given to the coin button when the player cannot afford the focused character.
    /// </summary>
    public Color purchaseColorButton_Disabled;
    /// <summary>
    /// Fetched from coinPurchaseButton in OnEnable and toggled by DisableCharacter, so
    /// DisableCharacter must not run before the first OnEnable.
    /// </summary>
    private UIPlayTween coinPurchasePlayTween;

    public UIButton moneyPurchaseButton;

    [Header("Botones unlockAll & removeAds")]
    public UIButton unlockAllButton;
    public UIButton removeAdsButton;
    /// <summary>
    /// Resting color for the unlock-all and remove-ads buttons once their purchase is owned.
    /// </summary>
    public Color disabledButtons;

    [Header("Buttons audio")]
    public AudioClip unlockCharacterAudio;

    // NOTIFICATIONS
    private Notification OnCharacterSelected;

    protected override void Awake()
    {
        base.Awake();

        // We save ourselves
        GameDataSingleton.GetInstance.shopView = this;
        // Built once here and posted again on every SelectCharacter call.
        OnCharacterSelected = new Notification(NotificationTypes.oncharacterselected);
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // The screen view is logged only when the base View's EnabledTimes is above 1.
        if (EnabledTimes > 1)
        {
            AlleTro.Bridge.logScreenGoogleAnalytics("Shop");
        }

        // Fetched before CheckIfCharEnabled below, which can reach DisableCharacter and use this
        // tween.
        coinPurchasePlayTween = coinPurchaseButton.GetComponent<UIPlayTween>();

        UpdateBlackSprites();

        // Starts from slot 0 whatever the shared focus is; if GameDataSingleton.FocusedCharacter
        // differs, Update sees the mismatch on the next frame and refreshes again for the real
        // slot.
        focusedChar = 0;
        CheckIfCharEnabled();

        // UNLOCKALL CHECKS
        CheckIfDisableUnlockAll();
        // Syncs the remove-ads button with the saved AreAdsRemoved flag.
        IsRemoveAdsPurchased();

        // CURRENT COINS CHECK
        currentGemsLabel.text = GameDataSingleton.GetInstance.TotalGems.ToString();
    }

    /// <summary>
    /// Polls the shared focus every frame because this class never writes FocusedCharacter itself;
    /// CheckIfCharEnabled runs only when the value changes.
    /// </summary>
    private void Update()
    {
        if(focusedChar != GameDataSingleton.GetInstance.FocusedCharacter)
        {
            focusedChar = GameDataSingleton.GetInstance.FocusedCharacter;
            CheckIfCharEnabled();
        }
    }

    /// <summary>
    /// One color serves the coin button and the unlock-all and remove-ads buttons; a button already
    /// in its disabled state is not repainted here, so the new color shows the next time it is
    /// disabled.
    /// </summary>
    public void SetDisabledButtonColor(Color newColor)
    {
        purchaseColorButton_Disabled = newColor;
        disabledButtons = newColor;
    }

    /// <summary>
    /// On iOS or Android with the store loaded and connected, returns the store's localized price
    /// for slots 1 to 11, using the product IDs held in AppData. Any other slot, slot 0 included,
    /// yields "XXX"; a store that is not ready triggers loadStore and yields "---"; other platforms
    /// yield "Editor". Nothing is cached, so each refresh asks the store again.
    /// </summary>
    public string GetPrice(int indexCharacter)
    {
        // AQUI SE CONECTA CON LA TIENDA, Y OBTIENES EL PRECIO POR LOCALIZACION DE LA TIENDA.
        if (AppEventHandler.isiOSorAndroid)
        {
            if (AlleTro.Bridge.IsStoreLoaded && AlleTro.Bridge.IsConnected)
            {
                switch (indexCharacter)
                {
                    case 1:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character01);
                    case 2:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character02);
                    case 3:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character03);
                    case 4:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character04);
                    case 5:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character05);
                    case 6:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character06);
                    case 7:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character07);
                    case 8:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character08);
                    case 9:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character09);
                    case 10:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character10);
                    case 11:
                        return AlleTro.Bridge.getProductLocalizedPrice(AppData.GetInstance.Character11);
                    default:
                        return "XXX";
                }
            }
            else
            {
                // Intentamos cargar la tienda de nuevo
                AlleTro.Bridge.loadStore();
                // The label keeps showing "---" until the next CheckIfCharEnabled call asks again,
                // for example on a focus change or the next OnEnable.
                return "---";
            }
        }
        else
        {
            return "Editor";
        }
    }

    /// <summary>
    /// Copies FocusedCharacter into SelectedCharacter, posts the oncharacterselected notification
    /// through NotificationCenter.defaultCenter, then refreshes the buttons.
    /// </summary>
    public void SelectCharacter()
    {
        GameDataSingleton.GetInstance.SelectedCharacter = GameDataSingleton.GetInstance.FocusedCharacter;
        NotificationCenter.defaultCenter.postNotification(OnCharacterSelected);
        CheckIfCharEnabled();
    }

    /// <summary>
    /// Buys the focused slot with gems. For slots 1 to 11 it sets both the ownership flag and the
    /// in-game-purchase flag, refreshes silhouettes, buttons and the unlock-all state, then deducts
    /// charactersPrice for that slot, updates the label, saves and logs. It relies on
    /// DisableCharacter having enabled the coin button only when TotalGems covers the price.
    /// </summary>
    public void PurchaseCharacterWithGameCoins()
    {
        int charSelected = GameDataSingleton.GetInstance.FocusedCharacter;

        switch (charSelected)
        {
            case 1:
                GameDataSingleton.GetInstance.HaveCharacter01 = 1;
                GameDataSingleton.GetInstance.Char01InGamePurchased = 1;
                break;
            case 2:
                GameDataSingleton.GetInstance.HaveCharacter02 = 1;
                GameDataSingleton.GetInstance.Char02InGamePurchased = 1;
                break;
            case 3:
                GameDataSingleton.GetInstance.HaveCharacter03 = 1;
                GameDataSingleton.GetInstance.Char03InGamePurchased = 1;
                break;
            case 4:
                GameDataSingleton.GetInstance.HaveCharacter04 = 1;
                GameDataSingleton.GetInstance.Char04InGamePurchased = 1;
                break;
            case 5:
                GameDataSingleton.GetInstance.HaveCharacter05 = 1;
                GameDataSingleton.GetInstance.Char05InGamePurchased = 1;
                break;
            case 6:
                GameDataSingleton.GetInstance.HaveCharacter06 = 1;
                GameDataSingleton.GetInstance.Char06InGamePurchased = 1;
                break;
            case 7:
                GameDataSingleton.GetInstance.HaveCharacter07 = 1;
                GameDataSingleton.GetInstance.Char07InGamePurchased = 1;
                break;
            case 8:
                GameDataSingleton.GetInstance.HaveCharacter08 = 1;
                GameDataSingleton.GetInstance.Char08InGamePurchased = 1;
                break;
            case 9:
                GameDataSingleton.GetInstance.HaveCharacter09 = 1;
                GameDataSingleton.GetInstance.Char09InGamePurchased = 1;
                break;
            case 10:
                GameDataSingleton.GetInstance.HaveCharacter10 = 1;
                GameDataSingleton.GetInstance.Char10InGamePurchased = 1;
                break;
            case 11:
                GameDataSingleton.GetInstance.HaveCharacter11 = 1;
                GameDataSingleton.GetInstance.Char11InGamePurchased = 1;
                break;
        }

        UpdateBlackSprites();
        // Runs before the deduction, but the slot is now owned, so EnableCharacter is chosen and
        // the balance plays no part in the buttons.
        CheckIfCharEnabled();

        // UNLOCKALL CHECKS
        CheckIfDisableUnlockAll();
        
        // RESTAR LOS CARACTERES
        GameDataSingleton.GetInstance.TotalGems -= charactersPrice[GameDataSingleton.GetInstance.FocusedCharacter];

        // ACTUALIZAR LA INFO DE MONEDAS
        currentGemsLabel.text = GameDataSingleton.GetInstance.TotalGems.ToString();
        // Saves the new flags and balance together, then logs a CoinsBalanceChange event whose
        // label joins the two-digit slot and the price, e.g. slot 3 at 500 gems gives
        // "Character03-500", with the new balance as value.
        GameDataSingleton.GetInstance.SaveData();

        // Log coins balance change
        AlleTro.Bridge.logEventGoogleAnalytics
            (
                "CoinsBalanceChange", 
                "Character" + GameDataSingleton.GetInstance.FocusedCharacter.ToString("00") + "-" 
                + charactersPrice[GameDataSingleton.GetInstance.FocusedCharacter].ToString(), 
                GameDataSingleton.GetInstance.TotalGems.ToString()
            );
    }

    /// <summary>
    /// Sets the store price label for focusedChar, then shows the play button if that slot's
    /// ownership flag is 1 and the purchase buttons otherwise. A focusedChar outside 0 to 11
    /// updates only the label and leaves the buttons as they were.
    /// </summary>
    private void CheckIfCharEnabled()
    {
        charactersMoneyPrice.text = GetPrice(focusedChar);

        switch (focusedChar)
        {
            case 0:
                if(GameDataSingleton.GetInstance.HaveCharacter00 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 1:
                if (GameDataSingleton.GetInstance.HaveCharacter01 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 2:
                if (GameDataSingleton.GetInstance.HaveCharacter02 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 3:
                if (GameDataSingleton.GetInstance.HaveCharacter03 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 4:
                if (GameDataSingleton.GetInstance.HaveCharacter04 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 5:
                if (GameDataSingleton.GetInstance.HaveCharacter05 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 6:
                if (GameDataSingleton.GetInstance.HaveCharacter06 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 7:
                if (GameDataSingleton.GetInstance.HaveCharacter07 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 8:
                if (GameDataSingleton.GetInstance.HaveCharacter08 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 9:
                if (GameDataSingleton.GetInstance.HaveCharacter09 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 10:
                if (GameDataSingleton.GetInstance.HaveCharacter10 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
            case 11:
                if (GameDataSingleton.GetInstance.HaveCharacter11 == 1)
                {
                    EnableCharacter();
                }
                else
                {
                    DisableCharacter();
                }
                break;
        }
    }

    /// <summary>
    /// Owned state: play button visible, both purchase buttons hidden.
    /// </summary>
    private void EnableCharacter()
    {
        playButton.gameObject.SetActive(true);
        coinPurchaseButton.gameObject.SetActive(false);
        moneyPurchaseButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Locked state: hides play and shows both purchase buttons, with the coin button usable only
    /// if the player can afford focusedChar's price.
    /// </summary>
    private void DisableCharacter()
    {
        playButton.gameObject.SetActive(false);

        // i have enough gems for the character
        if (GameDataSingleton.GetInstance.TotalGems >= charactersPrice[focusedChar])
        {
            // The button's hover color becomes its resting color while affordable, the same look
            // EnableUnlockAllButton and the remove-ads button use.
            coinPurchaseButton.defaultColor = coinPurchaseButton.hover;

            coinPurchaseButton.enabled = true;
            coinPurchasePlayTween.enabled = true;
        }
        // i haven't enough gems for the character
        else
        {
            coinPurchaseButton.defaultColor = purchaseColorButton_Disabled;
            coinPurchaseButton.enabled = false;
            coinPurchasePlayTween.enabled = false;
        }

        // The coin label shows the gem price; the store price label was set earlier by
        // CheckIfCharEnabled.
        coinPurchaseLabel.text = charactersPrice[focusedChar].ToString();


        coinPurchaseButton.gameObject.SetActive(true);
        moneyPurchaseButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows each slot's silhouette while that character is not owned and hides it once owned. The
    /// loop runs over the array's length, so a shorter array covers fewer slots, and an index above
    /// 11 matches no case and is left as it is.
    /// </summary>
    private void UpdateBlackSprites()
    {
        for(int i = 0; i < charactersBlackSprite.Length; i++)
        {
            switch (i)
            {
                case 0:
                    if (GameDataSingleton.GetInstance.HaveCharacter00 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 1:
                    if (GameDataSingleton.GetInstance.HaveCharacter01 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 2:
                    if(GameDataSingleton.GetInstance.HaveCharacter02 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 3:
                    if (GameDataSingleton.GetInstance.HaveCharacter03 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 4:
                    if (GameDataSingleton.GetInstance.HaveCharacter04 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 5:
                    if (GameDataSingleton.GetInstance.HaveCharacter05 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 6:
                    if (GameDataSingleton.GetInstance.HaveCharacter06 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 7:
                    if (GameDataSingleton.GetInstance.HaveCharacter07 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 8:
                    if (GameDataSingleton.GetInstance.HaveCharacter08 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 9:
                    if (GameDataSingleton.GetInstance.HaveCharacter09 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 10:
                    if (GameDataSingleton.GetInstance.HaveCharacter10 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
                case 11:
                    if (GameDataSingleton.GetInstance.HaveCharacter11 == 1)
                    {
                        charactersBlackSprite[i].enabled = false;
                    }
                    else
                    {
                        charactersBlackSprite[i].enabled = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Grants slot 1 to 11 without spending gems and without setting the in-game-purchase flag,
    /// then refreshes and saves. Any other number changes no flag but still refreshes and saves.
    /// TryPurchaseCharacterWithMoney calls it directly off device.
    /// </summary>
    public void UnlockCharacter(int characterNumber)
    {
        switch(characterNumber)
        {
            case 1:
                GameDataSingleton.GetInstance.HaveCharacter01 = 1;
                break;
            case 2:
                GameDataSingleton.GetInstance.HaveCharacter02 = 1;
                break;
            case 3:
                GameDataSingleton.GetInstance.HaveCharacter03 = 1;
                break;
            case 4:
                GameDataSingleton.GetInstance.HaveCharacter04 = 1;
                break;
            case 5:
                GameDataSingleton.GetInstance.HaveCharacter05 = 1;
                break;
            case 6:
                GameDataSingleton.GetInstance.HaveCharacter06 = 1;
                break;
            case 7:
                GameDataSingleton.GetInstance.HaveCharacter07 = 1;
                break;
            case 8:
                GameDataSingleton.GetInstance.HaveCharacter08 = 1;
                break;
            case 9:
                GameDataSingleton.GetInstance.HaveCharacter09 = 1;
                break;
            case 10:
                GameDataSingleton.GetInstance.HaveCharacter10 = 1;
                break;
            case 11:
                GameDataSingleton.GetInstance.HaveCharacter11 = 1;
                break;
        }

        UpdateBlackSprites();
        CheckIfCharEnabled();

        // Owning this slot may complete slots 1 to 11, in which case the unlock-all button is
        // greyed.
        CheckIfDisableUnlockAll();

        GameDataSingleton.GetInstance.SaveData();
    }

    /// <summary>
    /// Reverses UnlockCharacter for slot 1 to 11 by clearing the ownership flag; the
    /// CharNNInGamePurchased flag and AllCharsUnlocked keep their values and no gems are returned,
    /// so if AllCharsUnlocked is still 1 the unlock-all button stays disabled.
    /// </summary>
    public void RefundCharacter(int characterNumber)
    {
        Debug.Log("Estamos haciendo un refund del character: " + characterNumber);
        switch (characterNumber)
        {
            case 1:
                GameDataSingleton.GetInstance.HaveCharacter01 = 0;
                break;
            case 2:
                GameDataSingleton.GetInstance.HaveCharacter02 = 0;
                break;
            case 3:
                GameDataSingleton.GetInstance.HaveCharacter03 = 0;
                break;
            case 4:
                GameDataSingleton.GetInstance.HaveCharacter04 = 0;
                break;
            case 5:
                GameDataSingleton.GetInstance.HaveCharacter05 = 0;
                break;
            case 6:
                GameDataSingleton.GetInstance.HaveCharacter06 = 0;
                break;
            case 7:
                GameDataSingleton.GetInstance.HaveCharacter07 = 0;
                break;
            case 8:
                GameDataSingleton.GetInstance.HaveCharacter08 = 0;
                break;
            case 9:
                GameDataSingleton.GetInstance.HaveCharacter09 = 0;
                break;
            case 10:
                GameDataSingleton.GetInstance.HaveCharacter10 = 0;
                break;
            case 11:
                GameDataSingleton.GetInstance.HaveCharacter11 = 0;
                break;
        }

        UpdateBlackSprites();
        CheckIfCharEnabled();

        CheckIfDisableUnlockAll();

        GameDataSingleton.GetInstance.SaveData();
    }

    /// <summary>
    /// On iOS or Android this only starts a store purchase for the focused slot and grants nothing
    /// here; on other platforms it unlocks the slot at once.
    /// </summary>
    public void TryPurchaseCharacterWithMoney()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            CharacterBuyRequest(GameDataSingleton.GetInstance.FocusedCharacter);
        }
        else
        {
            UnlockCharacter(GameDataSingleton.GetInstance.FocusedCharacter);
        }
    }

    /// <summary>
    /// Raises PlayerBuying, then hands the slot's product ID from AppData to the store bridge.
    /// Slots outside 1 to 11 send no request.
    /// </summary>
    private void CharacterBuyRequest(int characterNumber)
    {
        GameDataSingleton.GetInstance.PlayerBuying = true;

        switch (characterNumber)
        {
            case 1:
                Debug.Log("HOLA");
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character01);
                break;
            case 2:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character02);
                break;
            case 3:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character03);
                break;
            case 4:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character04);
                break;
            case 5:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character05);
                break;
            case 6:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character06);
                break;
            case 7:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character07);
                break;
            case 8:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character08);
                break;
            case 9:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character09);
                break;
            case 10:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character10);
                break;
            case 11:
                AlleTro.Bridge.buyProduct(AppData.GetInstance.Character11);
                break;
        }
    }

    /// <summary>
    /// Same split as TryPurchaseCharacterWithMoney: a store request with PlayerBuying raised on
    /// device, a direct UnlockAllCharacters elsewhere.
    /// </summary>
    public void TryToUnlockAllCharacters()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            GameDataSingleton.GetInstance.PlayerBuying = true;

            AlleTro.Bridge.buyProduct(AppData.GetInstance.UnlockAll);
        }
        else
        {
            UnlockAllCharacters();
        }
    }

    /// <summary>
    /// Sets AllCharsUnlocked and the flags for slots 1 to 11, leaving slot 0's flag untouched.
    /// After the silhouette and button refresh, IsUnlockAllPurchased greys the unlock-all button
    /// because the flag is now 1, then the data is saved.
    /// </summary>
    public void UnlockAllCharacters()
    {
        GameDataSingleton.GetInstance.AllCharsUnlocked = 1;

        GameDataSingleton.GetInstance.HaveCharacter01 = 1;
        GameDataSingleton.GetInstance.HaveCharacter02 = 1;
        GameDataSingleton.GetInstance.HaveCharacter03 = 1;
        GameDataSingleton.GetInstance.HaveCharacter04 = 1;
        GameDataSingleton.GetInstance.HaveCharacter05 = 1;
        GameDataSingleton.GetInstance.HaveCharacter06 = 1;
        GameDataSingleton.GetInstance.HaveCharacter07 = 1;
        GameDataSingleton.GetInstance.HaveCharacter08 = 1;
        GameDataSingleton.GetInstance.HaveCharacter09 = 1;
        GameDataSingleton.GetInstance.HaveCharacter10 = 1;
        GameDataSingleton.GetInstance.HaveCharacter11 = 1;
        
        UpdateBlackSprites();
        CheckIfCharEnabled();
        IsUnlockAllPurchased();

        GameDataSingleton.GetInstance.SaveData();
    }

    /// <summary>
    /// Clears AllCharsUnlocked and the flags for slots 1 to 11, whether or not a slot was also
    /// bought with gems, since the in-game-purchase flags are not read. Only the unlock-all button
    /// is refreshed here; silhouettes and play or purchase buttons catch up on the next OnEnable,
    /// focus change or purchase.
    /// </summary>
    public void RefundUnlockAllCharacters()
    {
        GameDataSingleton.GetInstance.AllCharsUnlocked = 0;

        GameDataSingleton.GetInstance.HaveCharacter01 = 0;
        GameDataSingleton.GetInstance.HaveCharacter02 = 0;
        GameDataSingleton.GetInstance.HaveCharacter03 = 0;
        GameDataSingleton.GetInstance.HaveCharacter04 = 0;
        GameDataSingleton.GetInstance.HaveCharacter05 = 0;
        GameDataSingleton.GetInstance.HaveCharacter06 = 0;
        GameDataSingleton.GetInstance.HaveCharacter07 = 0;
        GameDataSingleton.GetInstance.HaveCharacter08 = 0;
        GameDataSingleton.GetInstance.HaveCharacter09 = 0;
        GameDataSingleton.GetInstance.HaveCharacter10 = 0;
        GameDataSingleton.GetInstance.HaveCharacter11 = 0;

        IsUnlockAllPurchased();

        GameDataSingleton.GetInstance.SaveData();
    }

    /// <summary>
    /// Chooses the unlock-all button state from AllCharsUnlocked alone; CheckIfDisableUnlockAll
    /// also greys it when slots 1 to 11 are each owned.
    /// </summary>
    private void IsUnlockAllPurchased()
    {
        if (GameDataSingleton.GetInstance.AllCharsUnlocked == 1)
        {
            DisableUnlockAllButton();
        }
        else
        {
            EnableUnlockAllButton();
        }
    }

    // We only use this buttons when all characters are unlocked
    private void DisableUnlockAllButton()
    {
        // Greys the button and turns off the UIButton and its UIPlayTween; the tween is found with
        // GetComponent on every call, so it must sit on the same GameObject as unlockAllButton.
        unlockAllButton.defaultColor = disabledButtons;

        unlockAllButton.enabled = false;
        unlockAllButton.GetComponent<UIPlayTween>().enabled = false;
    }

    private void EnableUnlockAllButton()
    {
        // Restores the hover color as the resting color, matching the affordable coin button.
        unlockAllButton.defaultColor = unlockAllButton.hover;

        unlockAllButton.enabled = true;
        unlockAllButton.GetComponent<UIPlayTween>().enabled = true;
    }

    /// <summary>
    /// Greys the unlock-all button if it was bought or if slots 1 to 11 are all owned; slot 0 is
    /// not part of the test. Example: owning slots 1 to 10 with AllCharsUnlocked at 0 leaves it
    /// enabled, and buying slot 11 with gems then disables it.
    /// </summary>
    private void CheckIfDisableUnlockAll()
    {
        if (GameDataSingleton.GetInstance.AllCharsUnlocked == 1 || 
             (GameDataSingleton.GetInstance.HaveCharacter01 == 1 && GameDataSingleton.GetInstance.HaveCharacter02 == 1 &&
              GameDataSingleton.GetInstance.HaveCharacter03 == 1 && GameDataSingleton.GetInstance.HaveCharacter04 == 1 &&
              GameDataSingleton.GetInstance.HaveCharacter05 == 1 && GameDataSingleton.GetInstance.HaveCharacter06 == 1 &&
              GameDataSingleton.GetInstance.HaveCharacter07 == 1 && GameDataSingleton.GetInstance.HaveCharacter08 == 1 &&
              GameDataSingleton.GetInstance.HaveCharacter09 == 1 && GameDataSingleton.GetInstance.HaveCharacter10 == 1 &&
              GameDataSingleton.GetInstance.HaveCharacter11 == 1))
        {
            DisableUnlockAllButton();
        }
        else
        {
            EnableUnlockAllButton();
        }
    }

    /// <summary>
    /// Store purchase with PlayerBuying raised on iOS or Android; on other platforms RemoveAds
    /// applies at once.
    /// </summary>
    public void TryToRemoveAds()
    {
        if (AppEventHandler.isiOSorAndroid)
        {
            GameDataSingleton.GetInstance.PlayerBuying = true;

            AlleTro.Bridge.buyProduct(AppData.GetInstance.RemoveAds);
        }
        else
        {
            RemoveAds();
        }
    }

    /// <summary>
    /// Sets AreAdsRemoved, greys the remove-ads button and saves; RefundRemoveAds does the exact
    /// reverse.
    /// </summary>
    public void RemoveAds()
    {
        GameDataSingleton.GetInstance.AreAdsRemoved = 1;
        IsRemoveAdsPurchased();

        GameDataSingleton.GetInstance.SaveData();
    }

    public void RefundRemoveAds()
    {
        GameDataSingleton.GetInstance.AreAdsRemoved = 0;
        IsRemoveAdsPurchased();

        GameDataSingleton.GetInstance.SaveData();
    }

    /// <summary>
    /// Does for the remove-ads button what DisableUnlockAllButton and EnableUnlockAllButton do for
    /// unlock-all, keyed on AreAdsRemoved; its UIPlayTween must also sit on the same GameObject.
    /// </summary>
    private void IsRemoveAdsPurchased()
    {
        if (GameDataSingleton.GetInstance.AreAdsRemoved == 1)
        {
            removeAdsButton.defaultColor = disabledButtons;

            removeAdsButton.enabled = false;
            removeAdsButton.GetComponent<UIPlayTween>().enabled = false;
        }
        else
        {
            removeAdsButton.defaultColor = removeAdsButton.hover;

            removeAdsButton.enabled = true;
            removeAdsButton.GetComponent<UIPlayTween>().enabled = true;
        }
    }
}
