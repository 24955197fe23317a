/*
 * Keeps one persistent looping music player alive across scene loads and routes clip changes
 * through it. The Instance getter finds an existing controller in the scene or builds a new
 * GameObject for one, while Awake makes the first instance survive scene loads and destroys later
 * duplicates. Setup reuses or attaches an AudioSource whose volume follows the music on/off state
 * read from PlayerPrefsController. Play moves the object to the main camera and sets the volume
 * before starting or swapping the clip.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour
{
    private static BackgroundMusicController instance;
    private AudioSource audioSrc;
    private float volume;
    public static BackgroundMusicController Instance
    {
        get
        {
            if (instance == null)
            {
                // A controller already placed in the scene is preferred, and a new GameObject is
                // created only when none exists, so callers such as ButtonCtrl.Awake can use
                // Instance at any time.
                instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;
                if (instance == null)
                {
                    instance = new GameObject("BackgroundMusicController").AddComponent<BackgroundMusicController>();
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        Debug.Log("awake+++++++BackgroundMusicController");
        // A duplicate from a reloaded scene is destroyed and returns before Setup, so the
        // surviving object keeps its AudioSource and remembered volume.
        if (instance == null)
        {
            //If I am the first instance, make me the Singleton
            instance = this;
            DontDestroyOnLoad(gameObject);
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

        // Loop, playOnAwake and the on/off volume are set only when the AudioSource is newly added
        // here; a source already on the object keeps its own settings.
        if (audioSrc == null)
        {
            audioSrc = gameObject.AddComponent<AudioSource>();

            audioSrc.playOnAwake = false;
            audioSrc.loop = true;
            CheckBGMusicState();
        }
    }
    public void Play(AudioClip clip)
    {
        if (!audio.isPlaying)
        {

            ChangePositionAndLoud();
            audioSrc.clip = clip;
            audioSrc.Play();
            
        }
        else
        {
            ChangePositionAndLoud();
            // Asking for the clip that is already playing does not restart it; only a different
            // clip stops and replaces the current one.
            if (audio.clip != clip)
            {
                audioSrc.Stop();
                audioSrc.clip = clip;
                audioSrc.Play();
            }
        }
    }
    public void ChangePositionAndLoud()
    {
        GameObject cameraTemp;
        cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = cameraTemp.transform.position;

        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            if (Application.loadedLevelName == "GameScene")
            {
                audioSrc.volume = 0.4f;
            }
            else
            {
                audioSrc.volume = 0.4f;
            }
            // The volume used while music is on is remembered so CheckBGMusicState can restore it
            // later.
            volume = audioSrc.volume;
        }
        
    }
    public void ChangePosition()
    {
        GameObject cameraTemp;
        cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = cameraTemp.transform.position;
    }
    public void CheckBGMusicState()
    {

        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            // Zero means no volume has been remembered yet, so 0.3 is used; otherwise the last
            // volume stored by ChangePositionAndLoud is restored.
            if (volume == 0)
            {
                audioSrc.volume = 0.3f;
            }
            else
            {
                audioSrc.volume = volume;
            }
        }
        else
        {
            audioSrc.volume = 0;
        }
    }
}
