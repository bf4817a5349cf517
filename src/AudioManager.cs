/*
 * Keeps one music source alive across scenes, spawns throwaway AudioSources for one-shot or
 * looping effects, and mutes or unmutes music with optional fades. Awake registers the component
 * in GameDataSingleton and destroys any later copy, and Start keeps the object across scene loads.
 * The private mute flag is shared by the stop, pause and play calls, the switch helper and the
 * sprite toggle. Each music call first stops running coroutines, so only one fade runs at a time.
 * Muting also zeroes the global AudioListener volume, which silences effects too, and
 * SceneNeedsMute reapplies that silence in each scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    public AudioSource sourceMusic;
    /// <summary>
    /// Target music volume: Awake applies it and fadeIn ramps up to it.
    /// </summary>
    public float sourceMusicVolume;
    private bool sourceMusicBegan;
    /// <summary>
    /// True after StopMusic or PauseMusic and false after PlayMusic; it starts false, so the first
    /// stop or pause call acts.
    /// </summary>
    private bool mute;

    [Range(0, 10)]
    public float fadeOutTotalTime = 0.5f;
    [Range(0, 10)]
    public float fadeInTotalTime = 3;

    /// <summary>
    /// Fade progress added per frame while Time.timeScale is 0, since Time.deltaTime is then 0 and
    /// a fade would never end.
    /// </summary>
    [Range(0, 10)]
    public float manualGainTTime = 0.02f;

    void Awake()
    {
        // A second copy of the persistent manager (its scene loaded again) removes itself.
        if (GameDataSingleton.GetInstance.audioManager != null && GameDataSingleton.GetInstance.audioManager != this)
        {
            Destroy(gameObject);
            return;
        }

        // Falls back to an AudioSource on this object when none is assigned in the inspector.
        if (sourceMusic == null)
        {
            sourceMusic = GetComponent<AudioSource>();
        }

        sourceMusic.volume = sourceMusicVolume;

        GameDataSingleton.GetInstance.audioManager = this;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    #region Play sounds functions
    /// <summary>
    /// Convenience overloads set volume and pitch to 1 and forward to the full versions.
    /// </summary>
    public AudioSource Play(AudioClip clip, Transform emitter, bool loop = false)
    {
        return Play(clip, emitter, 1f, 1f, loop);
    }

    public AudioSource Play(AudioClip clip, Transform emitter, float volume, bool loop = false)
    {
        return Play(clip, emitter, volume, 1f, loop);
    }

    /// <summary>
    /// Spawns a child of the emitter so the sound follows it. A looping source lives until someone
    /// destroys it or its emitter, while a one-shot object is destroyed once the clip's playback
    /// time has passed. The returned source lets callers stop or track the sound.
    /// </summary>
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch, bool loop = false)
    {
        //Create an empty game object
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = emitter.position;
        go.transform.parent = emitter;

        //Create the source
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        if (loop)
        {
            source.loop = loop;
        }
        else
        {
            // Playback time scales inversely with pitch, so a 2 s clip at pitch 2 is removed after
            // 1 s; the absolute value covers negative pitch, which plays the clip backwards.
            Destroy(go, clip.length / Mathf.Abs(pitch));
        }

        source.Play();
        return source;
    }

    public AudioSource Play(AudioClip clip, Vector3 point, bool loop = false)
    {
        return Play(clip, point, 1f, 1f, loop);
    }

    public AudioSource Play(AudioClip clip, Vector3 point, float volume, bool loop = false)
    {
        return Play(clip, point, volume, 1f, loop);
    }

    /// <summary>
    /// Same as the emitter version, but the sound is placed at a fixed world point with no parent.
    /// </summary>
    public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch, bool loop = false)
    {
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = point;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        if (loop)
        {
            source.loop = loop;
        }
        else
        {
            Destroy(go, clip.length / Mathf.Abs(pitch));
        }
        source.Play();
        return source;
    }
    #endregion

    #region FX Mute
    private void DisableAudioListener()
    {
        AudioListener.volume = 0;
    }

    private void EnableAudioListener()
    {
        AudioListener.volume = 1;
    }

    //must be included in every scene
    public void SceneNeedsMute()
    {
        // Only re-silences when muted and never restores volume; unmuting is left to PlayMusic.
        if (mute)
            DisableAudioListener();
    }
    #endregion

    #region Music Mute
    #region mute
    /// <summary>
    /// Does nothing when already muted. Instant mode silences the listener and stops the music at
    /// once; otherwise fadeOut lowers the volume before stopping. StopAllCoroutines cancels a
    /// fade-in that is still running.
    /// </summary>
    public void StopMusic(bool instant = false)
    {
        if (mute == false)
        {
            mute = true;
            StopAllCoroutines();

            if (instant)
            {
                DisableAudioListener();
                sourceMusic.Stop();
            }
            else
            {
                StartCoroutine(fadeOut(sourceMusic, true));
            }
        }
    }

    /// <summary>
    /// Same as StopMusic, but pauses the source instead of stopping it.
    /// </summary>
    public void PauseMusic(bool instant = false)
    {
        if (mute == false)
        {
            mute = true;
            StopAllCoroutines();

            if (instant)
            {
                DisableAudioListener();
                sourceMusic.Pause();
            }
            else
            {
                StartCoroutine(fadeOut(sourceMusic, false));
            }
        }
    }

    #endregion
    #region demute

    /// <summary>
    /// Unlike the stop and pause calls this has no guard: from either state it clears mute, cancels
    /// fades, re-enables the listener and starts the music, either at once or through fadeIn from
    /// volume 0.
    /// </summary>
    public void PlayMusic(bool instant = false)
    {
        if (mute)
        {
            mute = false;
            StopAllCoroutines();

            if (instant)
            {
                EnableAudioListener();
                sourceMusic.Play();
            }
            else
            {
                StartCoroutine(fadeIn(sourceMusic));
            }
        }
        else
        {
            mute = false;
            StopAllCoroutines();

            if (instant)
            {
                EnableAudioListener();
                sourceMusic.Play();
            }
            else
            {
                StartCoroutine(fadeIn(sourceMusic));
            }
        }
    }
    #endregion

    /// <summary>
    /// Starts the source at volume 0 and restores the listener, then raises the volume linearly to
    /// sourceMusicVolume over fadeInTotalTime seconds, one step per frame. Example: with
    /// fadeInTotalTime 3 and timeScale 0, each frame adds 0.02, so the fade takes 150 frames.
    /// </summary>
    IEnumerator fadeIn(AudioSource audioSource)
    {
        float currentTransitionTime = 0;
        bool finished = false;
        // Read once at the start, so changing sourceMusicVolume during a fade has no effect until
        // the next fade.
        float finalVolume = sourceMusicVolume;

        audioSource.volume = 0;

        audioSource.Play();
        EnableAudioListener();

        while (!finished)
        {
            float currentTimeEvaluate = currentTransitionTime / fadeInTotalTime;

            if (currentTimeEvaluate >= 1)
            {
                finished = true;
                audioSource.volume = finalVolume;
            }
            else
            {
                audioSource.volume = currentTimeEvaluate * finalVolume;

                if (Time.timeScale == 0)
                {
                    currentTransitionTime += manualGainTTime;
                }
                else
                {
                    currentTransitionTime += Time.deltaTime;
                }

                // Waits one frame before the next step.
                yield return 0;
            }
        }
    }

    /// <summary>
    /// Lowers the volume linearly from its starting value to 0 over fadeOutTotalTime, then stops or
    /// pauses according to stopIt. The listener is silenced only at the end, so the fade stays
    /// audible until it finishes.
    /// </summary>
    IEnumerator fadeOut(AudioSource audioSource, bool stopIt)
    {
        float currentTransitionTime = 0;
        bool finished = false;
        float InitialVolume = audioSource.volume;

        while (!finished)
        {
            float currentTimeEvaluate = currentTransitionTime / fadeOutTotalTime;

            if (currentTimeEvaluate >= 1)
            {
                finished = true;
                audioSource.volume = 0;

                if (stopIt)
                {
                    audioSource.Stop();
                }
                else
                {
                    audioSource.Pause();
                }

                DisableAudioListener();
            }
            else
            {
                audioSource.volume = InitialVolume - currentTimeEvaluate * InitialVolume;

                if (Time.timeScale == 0)
                {
                    currentTransitionTime += manualGainTTime;
                }
                else
                {
                    currentTransitionTime += Time.deltaTime;
                }

                yield return 0;
            }
        }
    }
    #endregion

    /// <summary>
    /// Returns true only when it unmuted the music. If muted and stopIt is true, StopMusic returns
    /// early on its mute guard, so nothing changes and false is returned.
    /// </summary>
    public bool SwitchOnOffMusic(bool stopIt, bool instant)
    {
        if (mute == true && stopIt == false)
        {
            PlayMusic(instant);

            return true;
        }
        else
        {
            if (stopIt)
            {
                StopMusic(instant);
            }
            else
            {
                PauseMusic(instant);
            }

            return false;
        }
    }

    /// <summary>
    /// Shows the "on" object while music is unmuted and the "off" object while muted.
    /// </summary>
    public void SwitchSoundSprites(GameObject spriteOn, GameObject spriteOff)
    {
        if (mute)
        {
            spriteOn.SetActive(false);
            spriteOff.SetActive(true);
        }
        else
        {
            spriteOn.SetActive(true);
            spriteOff.SetActive(false);
        }
    }

    #region public getters and setters

    /// <summary>
    /// Only stored here; nothing in this class reads it.
    /// </summary>
    public bool SourceMusicBegan
    { get { return sourceMusicBegan; } set { sourceMusicBegan = value; } }

    public bool AudioMute { get { return mute; } }
    #endregion
}
