/*
 * Plays game audio on request. GameManager holds the current sound state, and PlaySound reads it
 * to fire a one-shot effect on soundSource, start or stop the running clip, or mute or unmute one
 * of the two sources. Music plays from the AudioSource on this object, which Awake picks up. Start
 * then applies the saved UserPrefs flags before the music begins. Callers set the state on
 * GameManager first, because PlaySound acts only on whatever state is current when it is called.
 */
using UnityEngine;

/// <summary>
/// Sits on the object with the music AudioSource; effects play on soundSource.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    public AudioSource soundSource;
    public AudioClip levelUpSound;
    public AudioClip menuPlayerSound;
    public AudioClip buttonClickSound;
    public AudioClip runningSound;
    public AudioClip waterSplashSound;
    public AudioClip hitSound;
    public AudioClip questCompletionSound;
    public AudioClip[] preySounds;

    private AudioSource musicSource;

    void Awake()
    {
        musicSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Start runs after every Awake, so musicSource is already set here; a false saved flag
        // starts the source muted.
        soundSource.mute = !UserPrefs.isSound;
        musicSource.mute = !UserPrefs.isMusic;
        musicSource.Play();
    }

    /// <summary>
    /// Plays what GameManager's current sound state selects.
    /// </summary>
    public void PlaySound()
    {
        // A state with no case below does nothing.
        switch (SingeltonBase<GameManager>.Instance.GetSoundState())
        {
            case GameManager.SoundState.LEVELUPSOUND:
                soundSource.PlayOneShot(levelUpSound);
                break;
            case GameManager.SoundState.MENUPLAYERSOUND:
                soundSource.PlayOneShot(menuPlayerSound);
                break;
            case GameManager.SoundState.BUTTONCLICKSOUND:
                soundSource.PlayOneShot(buttonClickSound);
                break;
            case GameManager.SoundState.WATERSPLASHSOUND:
                soundSource.PlayOneShot(waterSplashSound);
                break;
            case GameManager.SoundState.HITSOUND:
                soundSource.PlayOneShot(hitSound);
                break;
            case GameManager.SoundState.QUESTCOMPLETIONSOUND:
                soundSource.PlayOneShot(questCompletionSound);
                break;
            case GameManager.SoundState.RUNNING:
                playRunningSound();
                break;
            case GameManager.SoundState.MUTERUNNING:
                // Stops only when the running clip is the one loaded into the source, so another
                // assigned clip keeps playing.
                if (soundSource.clip == runningSound)
                {
                    soundSource.Stop();
                }
                break;
            case GameManager.SoundState.MUTESOUND:
                soundSource.mute = true;
                break;
            case GameManager.SoundState.UNMUTESOUND:
                soundSource.mute = false;
                break;
            case GameManager.SoundState.MUTEMUSIC:
                musicSource.mute = true;
                break;
            case GameManager.SoundState.UNMUTEMUSIC:
                musicSource.mute = false;
                break;
        }
    }

    public void PlayPreySound(int index)
    {
        // index must lie within preySounds, or the array access throws.
        soundSource.PlayOneShot(preySounds[index]);
    }

    public void playRunningSound()
    {
        // Starts the clip only while the source is silent, so repeated RUNNING states don't
        // restart it from the beginning.
        if (!soundSource.isPlaying)
        {
            soundSource.clip = runningSound;
            soundSource.Play();
        }
    }
}
