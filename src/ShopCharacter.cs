/*
 * Drives the character carousel. Each frame the child near the horizontal screen centre grows
 * toward maxScale, becomes FocusedCharacter and sets the label, while the others shrink toward
 * minScale. An optional sound plays when a different character nears the centre.
 */
using UnityEngine;
using System;

public class ShopCharacter : MonoBehaviour
{
    public Transform[] characters;
    public String[] charactersNames;

    public UILabel characterNameLabel;

    public float maxScale;
    public float minScale;

    public float speedScale;
    public float thresholdToCenter;
    public float thresholdToPlaySound;

    [Header("Audio move characters")]
    public bool audioWhenDrag;
    public AudioClip centerCharAudio;
    [Range(0,1)]
    public float centerCharAudioVolume;

    private AudioSource characterMovingSound;

    private int lastFocusedChar;

    private void Awake()
    {
        GetAllCharacters();
        lastFocusedChar = 0;
    }

    private void Update()
    {
        if (audioWhenDrag)
        {
            PlayMovingSound();
        }

        FocusCharacter();
    }

    /// <summary>
    /// Rebuilds characters from the child transforms in hierarchy order, replacing any inspector
    /// entries; charactersNames must follow the same order and length.
    /// </summary>
    private void GetAllCharacters()
    {
        Array.Resize(ref characters, transform.childCount);
        int count = 0;

        foreach (Transform char_Tr in transform)
        {
            characters[count] = char_Tr;
            count++;
        }
    }

    private void FocusCharacter()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            Vector3 charInScreenPoint = Camera.main.WorldToScreenPoint(characters[i].position);

            // Screen.width / 2 is integer division. Example: with width 1080 and thresholdToCenter
            // 50, a character at x 510 gives 30 and is focused; when several qualify, the last
            // index wins.
            if ((Screen.width / 2 - charInScreenPoint.x) < thresholdToCenter && (Screen.width / 2 - charInScreenPoint.x) > -thresholdToCenter)
            {
                // Lerp by deltaTime × speedScale closes a fraction of the gap each frame, easing
                // toward the target size.
                characters[i].localScale = Vector3.Lerp(characters[i].localScale, new Vector3(maxScale, maxScale, maxScale), Time.deltaTime * speedScale);
                GameDataSingleton.GetInstance.FocusedCharacter = i;
                characterNameLabel.GetComponent<I2.Loc.Localize>().SetTerm(charactersNames[i]);
            }
            else
            {
                characters[i].localScale = Vector3.Lerp(characters[i].localScale, new Vector3(minScale, minScale, minScale), Time.deltaTime * speedScale);
            }
        }
    }

    private void PlayMovingSound()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            Vector3 charInScreenPoint = Camera.main.WorldToScreenPoint(characters[i].position);

            // Unity reports a destroyed object as null, so another sound can start once the
            // previous one-shot object is removed after its clip ends; lastFocusedChar stops the
            // same character from retriggering.
            if ((Screen.width / 2 - charInScreenPoint.x) < thresholdToPlaySound && (Screen.width / 2 - charInScreenPoint.x) > -thresholdToPlaySound &&
                characterMovingSound == null && i != lastFocusedChar)
            {
                lastFocusedChar = i;
                characterMovingSound = GameDataSingleton.GetInstance.audioManager.Play(centerCharAudio, Vector3.zero, centerCharAudioVolume);
            }
        }
    }
}
