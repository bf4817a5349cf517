/*
 * Gathers parameterless hooks for the surprise box: two start confetti particle systems, one
 * resets them, two play clips through the shared audio manager, and two pass completion and coin
 * adding on to SurpriseBoxInput and SurpriseBoxView.
 */
using UnityEngine;

public class SurpriseBoxEvent : MonoBehaviour
{
    public SurpriseBoxInput input;
    public SurpriseBoxView view;

    [Header("Particle Systems")]
    public ParticleSystem confettiPSystem;
    public ParticleSystem snowConfettiPSystem;

    [Header("Audio clips")]
    public AudioClip openBoxAClip;
    public AudioClip labelsAClip;

    public void OnBoxOpen()
    {
        confettiPSystem.gameObject.SetActive(true);
        confettiPSystem.Play();
    }

    public void LaunchSnowConfetti()
    {
        snowConfettiPSystem.gameObject.SetActive(true);
        snowConfettiPSystem.Play();
    }


    public void FinishEvent()
    {
        // Lets SurpriseBoxInput accept the closing tap.
        input.AnimHasFinished();
    }

    public void AddCoins()
    {
        view.AddCoins();
    }

    public void OnInitAnim()
    {
        // Deactivates both systems so a later SetActive(true) and Play start them again;
        // Stop(true) also stops the snow system's children.
        confettiPSystem.gameObject.SetActive(false);
        snowConfettiPSystem.gameObject.SetActive(false);
        snowConfettiPSystem.Stop(true);
    }

    // AUDIO EVENTS

    public void PlayOpenBoxClip()
    {
        GameDataSingleton.GetInstance.audioManager.Play(openBoxAClip, Vector2.zero, false);
    }

    public void PlayLabelsClip()
    {
        GameDataSingleton.GetInstance.audioManager.Play(labelsAClip, Vector2.zero, false);
    }
}
