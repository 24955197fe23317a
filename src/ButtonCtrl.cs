/*
 * Drives the menu and panel flow: title, mode selection, help, start, pause, result and exit
 * panels. OpenBG hides the managed panels and shows one, so most transitions go through it. The
 * static levelType records the chosen mode and picks which start event, restart path and share
 * text apply. Game-over events from GameEventCtrl open a result panel after a delay, and the music
 * icon reflects the stored audio state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonCtrl : MonoBehaviour
{
    public GameObject HelpBG;
    public GameObject TitleBG;
    public GameObject StartBG;
    public GameObject PauseBG;
    public GameObject ResultBG;
    public GameObject ResultBG2;
    public GameObject SelectBG;
    public GameObject TimeLevel;
    public GameObject ChallengeLevel;
    public GameObject ExitBG;
    public AudioClip BGMusic;
    public AudioClip ButtonMusic;

    /// <summary>
    /// 0 on the title screen, 1 for the timed mode, 2 for the challenge mode; ChallengeLevelCtrl
    /// sets 2 when enabled and PauseToTitle resets it to 0.
    /// </summary>
    public static int levelType = 0;
    public tk2dSlicedSprite icon;
    public BoxCollider PauseButton;
    void Awake()
    {
        // Going through the singleton getter creates the music player if the scene has none.
        BackgroundMusicController.Instance.Play(BGMusic);
    }
    public void Exit()
    {
        Application.Quit();
    }
    public void ExitCancle()
    {
        ExitBG.SetActive(false);
    }

    public void HelpToPlaying()
    {
        HelpBG.SetActive(false);

        // Any levelType other than 1 starts the challenge mode here.
        if(levelType == 1)
        {
            GameEventCtrl.TriggerTimeLevelStart();
        }
        else
        {
            GameEventCtrl.TriggerChallengeLevelStart();
        }
    }

    public void TitleToLevelSelect()
    {
        // Restores timeScale, which Pause sets to 0 and PauseToTitle leaves unchanged.
        Time.timeScale = 1;
        EffectMusicController.Instance.Play(ButtonMusic);
        OpenBG(SelectBG);
    }
    public void SelectTimeLevel()
    {
        EffectMusicController.Instance.Play(ButtonMusic);
        OpenBG(StartBG);
        HelpBG.SetActive(true);
        TimeLevel.SetActive(true);
    }
    public void SelectChallengeLevel()
    {
        EffectMusicController.Instance.Play(ButtonMusic);
        OpenBG(StartBG);
        ChallengeLevel.SetActive(true);
    }
    public void PlayingToGameOver()
    {
        StartCoroutine("ResuleBGOpen");
    }
    public void PlayingToGameOver2()
    {
        StartCoroutine("ResuleBGOpen2");
    }

    public void PauseToTitle()
    {
		GameEventCtrl.TriggerGameRecycle();
        levelType = 0;

        EffectMusicController.Instance.Play(ButtonMusic);
        GameEventCtrl.gameStart = false;
        OpenBG(TitleBG);
        ShowBGMusicButton();
    }
    public void Pause()
    {
        // Disabling the pause collider stops a second pause while the game is frozen; Continue
        // re-enables it.
        PauseButton.enabled = false;
        Time.timeScale = 0;
        PauseBG.SetActive(true);
    }
    public void Continue()
    {
        PauseButton.enabled = true;
        Time.timeScale = 1;
        PauseBG.SetActive(false);
    }
    public void Restart()
    {
        EffectMusicController.Instance.Play(ButtonMusic);
        GameEventCtrl.gameOver = false;
        if (levelType == 1)
        {
            OpenBG(StartBG);
            TimeLevel.SetActive(true);
            GameEventCtrl.TriggerTimeLevelStart();
        }
        if (levelType == 2)
        {
            OpenBG(StartBG);
            ChallengeLevel.SetActive(true);
        }
    }
    /// <summary>
    /// HelpBG and ExitBG are not hidden here, so callers switch them on or off themselves.
    /// </summary>
    void OpenBG(GameObject bg)
    {
        TitleBG.SetActive(false);
        StartBG.SetActive(false);
        ResultBG.SetActive(false);
        ResultBG2.SetActive(false);
        PauseBG.SetActive(false);
        SelectBG.SetActive(false);
        TimeLevel.SetActive(false);
        ChallengeLevel.SetActive(false);
        bg.SetActive(true);
    }
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a re-enable or a scene load leaves one call per
        // event.
        GameEventCtrl.GameOver += PlayingToGameOver;
        GameEventCtrl.GameOver2 += PlayingToGameOver2;
        ShowBGMusicButton();
    }
    void OnDisable()
    {
        GameEventCtrl.GameOver -= PlayingToGameOver;
        GameEventCtrl.GameOver2 -= PlayingToGameOver2;
    }
    IEnumerator ResuleBGOpen()
    {
        // The wait runs in scaled time; recycling before the result panel opens lets GameRecycle
        // subscribers, such as DisorderCtrl obstacles, leave the scene first.
        yield return new WaitForSeconds(1.5f);
		GameEventCtrl.TriggerGameRecycle();
        OpenBG(ResultBG);
    }
    IEnumerator ResuleBGOpen2()
    {
        yield return new WaitForSeconds(1.5f);
		GameEventCtrl.TriggerGameRecycle();
        OpenBG(ResultBG2);
    }

    public void PlayTitleMusic()
    {
        EffectMusicController.Instance.Play(ButtonMusic);
        // This one button toggles both the sound-effect and the music state, then refreshes the
        // icon.
        PlayerPrefsController.Instance.ChangeSoundEffectState();
        PlayerPrefsController.Instance.ChangeBgMusicState();
        ShowBGMusicButton();
        ShowSoundEffectButton();
    }

    /// <summary>
    /// Sets the icon sprite from the music state; ShowSoundEffectButton sets the same icon from the
    /// effect state, so whichever runs last decides what shows.
    /// </summary>
    void ShowBGMusicButton()
    {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
           icon.SetSprite("音乐");
        }
        else
        {
            icon.SetSprite("音乐关");
        }
    }
    void ShowSoundEffectButton()
    {
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
        {
            icon.SetSprite("音乐");
        }
        else
        {
            icon.SetSprite("音乐关");
        }
    }

    public void ShareButtonClick()
    {
        EffectMusicController.Instance.Play(ButtonMusic);
        Debug.Log("share.........");
        // The share text depends on levelType, and each mode's score comes from that mode
        // controller's static field.
        if(levelType == 0)
        {
            EasySDK.CallShare("我发现一款很好玩的投篮游戏-花式篮球,小伙伴们也一起来玩玩看吧");
        }
        if (levelType == 1)
        {
            EasySDK.CallShare("我在灌篮高手计时模式中获得了" + TimeLevelCtrl.timelevelScore + "分的高分,你想来挑战一下吗?");
        }
        if (levelType == 2)
        {
            EasySDK.CallShare("我在灌篮高手闯关模式中获得了" + ChallengeLevelCtrl.challengeLevelScore + "分的高分,你想来挑战一下吗?");
        }

    }

    public void FeedBack()
    {
        EasySDK.CallFeedBack();
    }
    // Update is called once per frame
    void Update()
    {
        // On Android the back key hands control to the SDK's exit call.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                EasySDK.CallExit();
            }
        }
    }
}
