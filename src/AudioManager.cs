/*
 * Exposes one scene-wide instance that crossfades the audio mixer between snapshots and plays a
 * one-shot clip through a shared source. Chill snapshots fade over timeToChill seconds, loud ones
 * over timeToLoud, and muting happens almost at once.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{

    // ---------------- SINGLETON ----------------
    private static AudioManager _instance;
    public static AudioManager Instance
    {
        get
        {
            return _instance;
        }
    }
    // ---------------- END OF SINGLETON */\q


    public float timeToChill = 1f;
    public float timeToLoud = 5f;

    public AudioMixerSnapshot Chill, Loud;
    public AudioMixerSnapshot ChillBathroom, LoudBathroom;
    public AudioMixerSnapshot MuteAll;

    void Awake()
    {
        // The first instance to wake is kept; any later one destroys its whole GameObject and
        // returns, and Instance stays null until some Awake has run.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            _instance = this;
        }
    }

    public void Start_Chill()
    {
        Chill.TransitionTo(timeToChill);
    }

    public void Start_ChillBathroom()
    {
        ChillBathroom.TransitionTo(timeToChill);
    }

    public void Start_Loud()
    {
        Loud.TransitionTo(timeToLoud);
    }
    public void Start_LoudBathroom()
    {
        LoudBathroom.TransitionTo(timeToLoud);
    }

    public void Mute_All()
    {
        MuteAll.TransitionTo(.0001f);
    }

    public AudioSource sfxSource;
    public AudioClip discStop;

    public void Play_Stop()
    {
        sfxSource.PlayOneShot(discStop);
    }
}
