/*
 * Keeps one persistent sound-effect player and plays clips as overlapping one-shots at the main
 * camera's position. The Instance getter finds or creates the controller, and Awake keeps the
 * first one across scene loads, loads the button click clip from Resources and destroys
 * duplicates. Volume is 0.5 when effects are on and 0 when off, as read from
 * PlayerPrefsController.
 */
using UnityEngine;

public class EffectMusicController : MonoBehaviour
{
    private static EffectMusicController instance;
    private GameObject cameraTemp;
    private AudioSource audioSrc;
    private AudioClip buttonAudioClip;
    public static EffectMusicController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;
                if (instance == null)
                {
                    instance = new GameObject("AudioController").AddComponent<EffectMusicController>();
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        if (instance == null)
        {
            //If I am the first instance, make me the Singleton
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Only the surviving first instance loads the click clip that PlayButtonAudio plays.
            buttonAudioClip = (AudioClip)Resources.Load("button_click");

        }
        else
        {
            //If a Singleton already exists and you find
            //another reference in scene, destroy it!
            if (this != instance)
            {
                Destroy(gameObject);
                return;
            }
        }

        Setup();
    }

    void Setup()
    {
        if (audioSrc == null)
        {
            audioSrc = gameObject.GetComponent<AudioSource>();
        }

        if (audioSrc == null)
        {
            audioSrc = gameObject.AddComponent<AudioSource>();

            audioSrc.playOnAwake = false;
            // As in the music controller, the on/off volume is applied only when the AudioSource
            // is added here.
            CheckSoundEffectState();
        }
    }
    public void Play(AudioClip clip)
    {
        if (camera == null)
        {
            cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        }
        // The player moves to the main camera before each clip, so effects sound from where the
        // camera is.
        gameObject.transform.position = cameraTemp.transform.position;


        // PlayOneShot lets a new clip overlap ones still playing instead of replacing them.
        audioSrc.PlayOneShot(clip);
    }
    public void Stop()
    {
        audioSrc.Stop();
    }
    public void PlayButtonAudio()
    {
        if (camera == null)
        {
            cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        }
        gameObject.transform.position = cameraTemp.transform.position;
        audioSrc.PlayOneShot(buttonAudioClip);
    }
    public void CheckSoundEffectState()
    {
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
        {
            audioSrc.volume = 0.5f;
        }
        else
        {
            audioSrc.volume = 0;
        }
    }
}
