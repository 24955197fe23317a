/*
 * Each test starts through Launch, drives the example host with tap, drag, hit, wait and key
 * commands, and checks the printed lines, static scores or PlayerPrefs. Waits fall just short of
 * and just past a moment, so one Run shows nothing and the next shows the change. Launch resets
 * static fields but keeps prefs, so a second Launch shows what carries over.
 */
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, run as a player would through the example host.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void LogoLoadsTheGameAfterTwoSeconds()
    {
        Assert.Contains("scene 0 (Logo) loaded", Launch(0));
        // Scene 1 loads between 2.1 and 2.3 seconds after the logo: the first wait prints nothing
        // of it, and the next 0.2 seconds does.
        Assert.DoesNotContain("scene 1", Run("wait 2.1"));
        Assert.Contains("scene 1 (GameScene) loaded", Run("wait 0.2"));
    }

    [Fact]
    public void BackgroundMusicLoopsAcrossLoadsAndRestartsOnlyForAnotherClip()
    {
        Assert.Contains("sound BGMusic at volume 0.4, looping", Launch(1));
        BackgroundMusicController music = BackgroundMusicController.Instance;
        // The controller survives a second Start(1) and does not announce the same clip again;
        // Play with another clip restarts it at 0.4, looping.
        host.Start(1);
        Assert.Same(music, BackgroundMusicController.Instance);
        Assert.DoesNotContain("sound BGMusic", Run("wait 0.1"));
        music.Play(new AudioClip("Other"));
        Assert.Contains("sound Other at volume 0.4, looping", Run("wait 0.1"));
    }

    [Fact]
    public void SoundSwitchMutesBothAndHoldsOnTheNextLaunch()
    {
        Launch(1);
        Assert.Contains("sprite 音乐关", Run("tap PlayTitleMusic", "show"));
        Assert.Equal(0, BackgroundMusicController.Instance.audio.volume);
        Assert.Equal(0, EffectMusicController.Instance.audio.volume);
        // The first sprite name begins with the second, so it is removed first; otherwise the old
        // sprite alone would pass Contains.
        Assert.Contains("sprite 音乐", Run("tap PlayTitleMusic", "show").Replace("音乐关", ""));
        Assert.Equal(0.4f, BackgroundMusicController.Instance.audio.volume);
        Assert.Equal(0.5f, EffectMusicController.Instance.audio.volume);
        // Sound left off must be read back on the next launch, giving BGMusic at volume 0 and the
        // first sprite again.
        Run("tap PlayTitleMusic");
        Assert.Contains("sound BGMusic at volume 0, looping", Launch(1));
        Assert.Contains("sprite 音乐关", Run("show"));
    }

    [Fact]
    public void MenusShowOnePanelAndPauseStopsTime()
    {
        Launch(1);
        string select = Run("tap TitleToLevelSelect", "show");
        Assert.Contains("  SelectBG", select);
        Assert.DoesNotContain("TitleBG", select);
        StartTimedRound();
        // While paused, two seconds pass but the clock still reads 39, as it did right after the
        // countdown in the timed test.
        string paused = Run("tap Pause", "wait 2", "show");
        Assert.Contains("time scale 0", paused);
        Assert.Contains("PauseButton  collider off", paused);
        Assert.Contains("  PauseBG", paused);
        Assert.Contains("text \"39\"", paused);
        string going = Run("tap Continue", "show");
        Assert.Contains("time scale 1", going);
        Assert.DoesNotContain("PauseBG", going);
        Assert.DoesNotContain("collider off", going);
        string title = Run("tap PauseToTitle", "show");
        Assert.Contains("  TitleBG", title);
        Assert.DoesNotContain("Ball(Clone)", title);
        // The test switches ExitBG on itself; ExitCancle must hide it, and Exit must print quit
        // and set Engine.quit.
        Find("ExitBG").SetActive(true);
        Assert.DoesNotContain("ExitBG", Run("tap ExitCancle", "show"));
        Assert.Contains("quit", Run("tap Exit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TimedRoundCountsDownScoresAndSavesTheTopThree()
    {
        Launch(1);
        // The countdown ends between 3.9 and 4.1 seconds: there is no ball before it, then a ball
        // at (-3, 0, 0) and 39 on the clock.
        Assert.DoesNotContain("Ball(Clone)", Run("tap TitleToLevelSelect", "tap SelectTimeLevel", "tap HelpToPlaying", "wait 3.9", "show"));
        string playing = Run("wait 0.2", "show");
        Assert.Contains("Ball(Clone)  position (-3, 0, 0)", playing);
        Assert.Contains("GameTime  text \"39\"", playing);
        string thrown = Run("drag -3 0 0 3", "wait 0.2", "show");
        Assert.Contains("Ball(Clone)  position (-3, 0, 0)  velocity (9, 9, 0)\nBall(Clone)  position (-3, 0, 0)\n", thrown);
        // A rim hit on LeftPoint between the judges scores 2, one less than the 3 of a clean
        // basket.
        Assert.Contains("sound Ball_Kuang at volume 0.5", Run("hit ScoreJudgeUp", "hit LeftPoint", "hit ScoreJudgeDown"));
        Assert.Equal(2, TimeLevelCtrl.timelevelScore);
        Run("hit Floor");
        Assert.Single(Engine.Objects, g => g.name == "Ball(Clone)");
        // The result comes between 43.8 and 45.3 seconds after HelpToPlaying (3.9 + 0.2 + 0.2 +
        // 39.5, then 1.5 more).
        Assert.DoesNotContain("ResultBG", Run("wait 39.5", "show"));
        string result = Run("wait 1.5", "show");
        Assert.Contains("ResultBG\n    Score  text \"2\"\n    Top1  text \"2\"\n    Top2  text \"0\"", result);
        Assert.Equal(2, PlayerPrefs.GetInt("1993_Top1_Time"));
        Assert.Contains("TimeLevel\n    3  scale (1.5, 1.5, 0)", Run("tap Restart", "show"));
    }

    [Fact]
    public void ChallengeRoundGoesOnAfterABasketAndEndsOnAMiss()
    {
        Launch(1);
        Assert.Contains("Ball(Clone)  position (-3, 0, 0)", StartChallenge() + Run("show"));
        Basket();
        Assert.Equal(3, ChallengeLevelCtrl.challengeLevelScore);
        // The score image lasts about two seconds, then level 2 lays out Disorder1; a Floor miss
        // shows the result 1.4 to 1.6 seconds later.
        Assert.Contains("ScoreImage3", Run("wait 1.9", "show"));
        string next = Run("wait 0.2", "show");
        Assert.DoesNotContain("ScoreImage3", next);
        Assert.Contains("Disorder1(Clone)  position (0, 1.6, 0)", next);
        Assert.Contains("sound Ball_Floor", Run("drag -3 0 0 3", "hit Floor"));
        Assert.DoesNotContain("ResultBG2", Run("wait 1.4", "show"));
        string result = Run("wait 0.2", "show");
        Assert.Contains("ResultBG2\n    Score  text \"3\"\n    Top1  text \"3\"", result);
        Assert.Equal(3, PlayerPrefs.GetInt("1993_Top1_Challenge"));
        // Restart gives a fresh ball, clears the obstacle and sets the level back to 1.
        string again = Run("tap Restart", "show");
        Assert.Contains("Ball(Clone)", again);
        Assert.DoesNotContain("Disorder", again);
        Assert.Equal(1, ChallengeLevelCtrl.challengeLevel);
    }

    [Fact]
    public void FirstNetTriggerAfterScoreJudgeUpAnimatesAndSlowsTheBall()
    {
        Launch(1);
        StartChallenge();
        // A net trigger before ScoreJudgeUp does nothing. After it, the first trigger picks the
        // clip and the ball slows to 8.1, which is 0.9 of the 9 that the same drag gives.
        Assert.DoesNotContain("animation", Run("drag -3 0 0 3", "hit RightNetTrigger", "show"));
        string net = Run("hit ScoreJudgeUp", "hit RightNetTrigger", "hit LeftNetTrigger", "show");
        Assert.Contains("sound Ball_Net at volume 0.5", net);
        Assert.Contains("Net  animation Right", net);
        Assert.Contains("velocity (8.1, 8.1, 0)", net);
    }

    [Fact]
    public void EffectsPlayAsOneShotsAtTheEffectsVolume()
    {
        Launch(1);
        Run("tap TitleToLevelSelect", "tap SelectTimeLevel", "tap SelectChallengeLevel");
        TimeLevelCtrl.Instance.PlayEffectMusicFloor();
        ChallengeLevelCtrl.Instance.PlayEffectMusicKuang();
        EffectMusicController.Instance.PlayButtonAudio();
        // Run() with no commands returns just what the direct calls printed, in their order.
        Assert.Equal("sound Ball_Floor at volume 0.5\nsound Ball_Kuang at volume 0.5\nsound button_click at volume 0.5\n", Run());
        Run("tap PlayTitleMusic");
        ChallengeLevelCtrl.Instance.PlayEffectMusicNet();
        Assert.Equal("sound Ball_Net at volume 0\n", Run());
    }

    [Fact]
    public void ShareTextFollowsTheMode()
    {
        Launch(1);
        Assert.Contains("share: 我发现一款很好玩的投篮游戏", Run("tap ShareButtonClick"));
        Run("tap TitleToLevelSelect", "tap SelectTimeLevel");
        TimeLevelCtrl.timelevelScore = 7;
        Assert.Contains("计时模式中获得了7分", Run("tap ShareButtonClick"));
        Run("tap SelectChallengeLevel");
        ChallengeLevelCtrl.challengeLevelScore = 5;
        Assert.Contains("闯关模式中获得了5分", Run("tap ShareButtonClick"));
    }

    [Fact]
    public void FeedbackCallsTheSdk()
    {
        Launch(1);
        Assert.Contains("feedback opens", Run("tap FeedBack"));
    }

    [Fact]
    public void BackKeyExitsOnAndroidOnly()
    {
        Launch(1);
        // Escape does nothing on LinuxPlayer; on Android it prints exit, then quits.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.Equal("", Run("key Escape"));
        Application.platform = RuntimePlatform.Android;
        Assert.Equal("exit\nquit\n", Run("key Escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TitleDropsBallsWhileShownAndAFingerFollowsThePointer()
    {
        Launch(1);
        // The first title ball drops between 4.9 and 5.1 seconds, at height 3 and with x in [-3.5,
        // 3].
        Run("wait 4.9");
        Assert.Null(Find("TitleBall(Clone)"));
        Run("wait 0.2");
        Vector3 drop = Find("TitleBall(Clone)").transform.position;
        Assert.InRange(drop.x, -3.5f, 3f);
        Assert.Equal(3, drop.y);
        Run("drag 0 0 1 1");
        // After a call with the second argument true, the finger follows the pointer at 0.1 right
        // and 0.1 below, so (2, 2) shows (2.1, 1.9). A call with the third argument true removes
        // it.
        host.Pointer(new Vector3(1, 1, 0), true, false);
        host.Pointer(new Vector3(2, 2, 0), false, false);
        Assert.Contains("Finger(Clone)  position (2.1, 1.9, 0)", Run("show"));
        host.Pointer(new Vector3(2, 2, 0), false, true);
        Assert.DoesNotContain("Finger", Run("show"));
        // Once the title is left, no more balls drop in ten seconds, and the one already dropped
        // stays.
        Run("tap TitleToLevelSelect", "wait 10");
        Assert.Single(Engine.Objects, g => g.name == "TitleBall(Clone)");
    }

    [Fact]
    public void StartButtonRocksEveryFiveSeconds()
    {
        Launch(1);
        // At five seconds the start button is turned to about -30 degrees; at ten it is back near
        // 0.
        Run("wait 5");
        Assert.InRange(Find("StartButton").transform.eulerAngles.z, -30.3f, -29.7f);
        Run("wait 5");
        Assert.InRange(Find("StartButton").transform.eulerAngles.z, -0.5f, 0.5f);
    }

    [Fact]
    public void DemoSpinsAboutTheUpAxis()
    {
        Launch(2);
        // SpinLeft turns 4 degrees a second. Two seconds of SpinRight give 4 - 8 = -4, and
        // StopSpinning holds it there.
        Assert.Contains("DemoObject  rotation (0, 4, 0)", Run("tap SpinLeft", "wait 1", "show"));
        Assert.Contains("DemoObject  rotation (0, -4, 0)", Run("tap SpinRight", "wait 2", "show"));
        Assert.Contains("DemoObject  rotation (0, -4, 0)", Run("tap StopSpinning", "wait 1", "show"));
    }

    [Fact]
    public void DemoReloadStartsTheSceneAnew()
    {
        Launch(2);
        string reloaded = Run("tap SpinLeft", "wait 1", "tap Reload", "wait 1", "show");
        Assert.Contains("scene 2 (tk2dDemo) loaded", reloaded);
        Assert.Contains("DemoObject\n", reloaded);
    }

    [Fact]
    public void PrefixedPrefsWorkOnlyAfterInit()
    {
        Launch(1);
        // Before Init, SetInt writes nothing, GetInt gives 0 instead of 9, GetString gives an
        // empty string instead of x, and an error prints.
        CYVETOPrefs.SetInt("Top1_Time", 4);
        Assert.Equal(0, CYVETOPrefs.GetInt("Top1_Time", 9));
        Assert.Equal("", CYVETOPrefs.GetString("name", "x"));
        Assert.Contains("error: 请先初始化", Run());
        CYVETOPrefs.Init("42");
        CYVETOPrefs.SetInt("Top1_Time", 4);
        CYVETOPrefs.SetString("name", "ball");
        Assert.Equal(4, PlayerPrefs.GetInt("42_Top1_Time"));
        Assert.Equal("ball", CYVETOPrefs.getString("name"));
        CYVETOPrefs.DeleteKey("name");
        Assert.False(PlayerPrefs.HasKey("42_name"));
    }

    [Fact]
    public void SettingsStartOnAndReviewTurnsOnOnce()
    {
        Launch(0);
        // The first launch writes SoundEffectState 1 and ReviewState 0; the default 5 would show
        // if the key were missing.
        PlayerPrefsController settings = PlayerPrefsController.Instance;
        Assert.Equal(AudioState.turnOn, settings.bgMusicState);
        Assert.Equal(1, PlayerPrefs.GetInt("10000_Game_SoundEffectState"));
        Assert.Equal(0, PlayerPrefs.GetInt("10000_Game_ReviewState", 5));
        settings.ChangeReviewState();
        settings.ChangeReviewState();
        Assert.Equal(ReviewState.On, settings.reviewState);
        // Prefs survive Launch, so the music state set off here reads back as turnOff, and the
        // review state stays On.
        PlayerPrefs.SetInt("10000_Game_BGMusicState", 0);
        Launch(0);
        Assert.Equal(AudioState.turnOff, PlayerPrefsController.Instance.bgMusicState);
        Assert.Equal(ReviewState.On, PlayerPrefsController.Instance.reviewState);
    }
}
