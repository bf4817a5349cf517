/*
 * Applies the selected character's texture to the player material and its reflection material, on
 * Awake, on each oncharacterselected notification and on SetCharacter.
 */
using UnityEngine;

public class CharactersManager : MonoBehaviour
{
    public Material playerMat;
    public Material playerReflectMat;

    public Texture2D[] characters;
    public Sprite[] selectionCharacters;

    private void Awake()
    {
        NotificationCenter.defaultCenter.addListener(SelectNewCharacter, NotificationTypes.oncharacterselected);
        SelectCharacter(GameDataSingleton.GetInstance.SelectedCharacter);
    }

    public void SetCharacter()
    {
        SelectCharacter(GameDataSingleton.GetInstance.SelectedCharacter);
    }

    /// <summary>
    /// index comes from GameDataSingleton.SelectedCharacter and must be a valid index into
    /// characters; data is saved on every call.
    /// </summary>
    private void SelectCharacter(int index)
    {
        playerMat.mainTexture = characters[index];
        playerReflectMat.mainTexture = characters[index];

        GameDataSingleton.GetInstance.SaveData();
    }

    private void ResetCharacter(Notification note)
    {
    }

    private void SelectNewCharacter(Notification note)
    {
        SelectCharacter(GameDataSingleton.GetInstance.SelectedCharacter);
    }

    
}
