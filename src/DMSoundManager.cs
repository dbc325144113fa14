/*
 * Loads the game's sound clips from Resources in Start and keeps one AudioSource for background
 * music. Music changes go through a fade: each ReplaceBGM method records the next clip and starts
 * EnuReplaceBGM. That coroutine lowers the volume to zero, swaps in the pending clip and plays it
 * at full volume. nextBGMAudioClip also marks that a fade is pending; StopBGM and PlayBGM pause
 * and resume the music together with any fade in progress. The effect clips are exposed so other
 * classes can play them as one-shot sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DMSoundManager : MonoBehaviour {
	void Awake () {
        if (instance != null &&
            instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
	}
	
	void OnApplicationQuit () {
        instance = null;
	}

    private static DMSoundManager instance = null;
    public static DMSoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    private AudioClip nextBGMAudioClip;
    private AudioClip bgmHomeAudioClip;
    private AudioClip bgmPlaySoloAudioClip;
    private AudioClip bgmPlayChasedAudioClip;

    private AudioSource audioSource;
    /// <summary>
    /// Measured in volume units per second, so a fade from full volume to silence takes two
    /// seconds.
    /// </summary>
    private float BGMVolumeDownSpeed = 0.5f;

    public AudioClip uiClickNormalAudioClip { get; private set; }
    public AudioClip uiClickWarningAudioClip { get; private set; }
    public AudioClip uiBestScoreAppearAudioClip { get; private set; }
    public AudioClip playStartAudioClip { get; private set; }
    public AudioClip itemFillEmptyBlocksAudioClip { get; private set; }
    public AudioClip itemIceAudioClip { get; private set; }
    public AudioClip itemPathAudioClip { get; private set; }
    public AudioClip resultWinAudioClip { get; private set; }
    public AudioClip addChipsAudioClip { get; private set; }
    public AudioClip heroMoveAudioClip { get; private set; }
    public AudioClip heroCatchedAudioClip { get; private set; }
    public AudioClip heroFallAudioClip { get; private set; }
    public AudioClip chaserAppearAudioClip { get; private set; }

    void Start()
    {
        // Needs an AudioSource on the same GameObject.
        audioSource = GetComponent<AudioSource>();

        // The as cast leaves a property null if an asset is missing or is not an AudioClip.
        uiClickNormalAudioClip = Resources.Load("Audio/FX/8BIT RETRO Beep Smooth Sine (mono)") as AudioClip;
        uiClickWarningAudioClip = Resources.Load("Audio/FX/Buttons_04") as AudioClip;
        uiBestScoreAppearAudioClip = Resources.Load("Audio/FX/MUSIC EFFECT Bell Voice Positive 06 (stereo)") as AudioClip;
        playStartAudioClip = Resources.Load("Audio/FX/PUZZLE Success Bright Voice Two Note Fast Delay (stereo)") as AudioClip;
        itemFillEmptyBlocksAudioClip = Resources.Load("Audio/FX/Magic_WishingWellSelect02") as AudioClip;
        itemIceAudioClip = Resources.Load("Audio/FX/Spell - Ice Hand") as AudioClip;
        itemPathAudioClip = Resources.Load("Audio/FX/MAGIC SPELL Distinct Thrust Bright Pad Subtle (stereo)") as AudioClip;
        resultWinAudioClip = Resources.Load("Audio/FX/MUSIC EFFECT Orchestral Brass Positive 09 (stereo)") as AudioClip;
        addChipsAudioClip = Resources.Load("Audio/FX/Coin 2") as AudioClip;
        heroMoveAudioClip = Resources.Load("Audio/FX/FOOTSTEP Run Trainers Compact Gravel RR5 (mono)") as AudioClip;
        chaserAppearAudioClip = Resources.Load("Audio/FX/Button 5") as AudioClip;

        heroCatchedAudioClip = Resources.Load("Audio/FX/Event13") as AudioClip;
        heroFallAudioClip = Resources.Load("Audio/FX/DM_fall_girl_scream") as AudioClip;

        bgmHomeAudioClip = Resources.Load("Audio/The Path of the Goblin King") as AudioClip;
        bgmPlaySoloAudioClip = Resources.Load("Audio/Dark Jazz Waltz") as AudioClip;
        bgmPlayChasedAudioClip = Resources.Load("Audio/Bloody Battlefield") as AudioClip;

        // The home clip is assigned without calling Play here; the first ReplaceBGM call starts it
        // after its fade.
        audioSource.clip = bgmHomeAudioClip;
    }

    public void StopBGM()
    {
        audioSource.Pause();

        if (nextBGMAudioClip != null)
        {
            // The fade was started by name, so only the string form can stop it. nextBGMAudioClip
            // stays set, so PlayBGM can restart the fade.
            StopCoroutine("EnuReplaceBGM");
        }
    }

    public void PlayBGM()
    {
        audioSource.Play();

        if (nextBGMAudioClip != null)
        {
            // The restarted fade continues from the current volume rather than from full volume.
            StartCoroutine("EnuReplaceBGM");
        }
    }

    public void ReplaceBGMHome()
    {
        // Stopping the earlier fade before changing the target means only the latest requested
        // clip is swapped in. The new fade starts from whatever volume the old one had reached.
        if (nextBGMAudioClip != null)
        {
            StopCoroutine("EnuReplaceBGM");
        }

        nextBGMAudioClip = bgmHomeAudioClip;
        StartCoroutine("EnuReplaceBGM");
    }

    public void ReplaceBGMPlaySolo()
    {
        if (nextBGMAudioClip != null)
        {
            StopCoroutine("EnuReplaceBGM");
        }

        nextBGMAudioClip = bgmPlaySoloAudioClip;
        StartCoroutine("EnuReplaceBGM");
    }

    public void ReplaceBGMPlayChased()
    {
        if (nextBGMAudioClip != null)
        {
            StopCoroutine("EnuReplaceBGM");
        }

        nextBGMAudioClip = bgmPlayChasedAudioClip;
        StartCoroutine("EnuReplaceBGM");
    }

    IEnumerator EnuReplaceBGM()
    {
        // AudioSource keeps volume between 0 and 1, so the loop ends at exactly zero. If the
        // volume is already zero, the swap happens at once without waiting a frame.
        while (audioSource.volume > 0f)
        {
            audioSource.volume -= Time.deltaTime * BGMVolumeDownSpeed;

            yield return null;
        }

        // Restores full volume before the new clip starts, since the fade left it at zero.
        audioSource.volume = 1f;
        audioSource.clip = nextBGMAudioClip;
        nextBGMAudioClip = null;
        audioSource.Play();
    }
}
