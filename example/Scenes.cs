/*
 * Builds the object trees of the game's three scenes in code and registers them with the engine by
 * index. Engine.LoadPending calls a builder with its building flag set, so nothing is woken until
 * the whole tree exists; it then wakes only the objects that are active. Small helpers make and
 * parent objects or make them hidden. The game scene wires its controllers' fields directly:
 * panels start hidden, while balls, the finger and obstacles become prefabs that only clones bring
 * into play.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's three scenes, built in code as the engine would load them from its scene files. Art and
/// sounds are named blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Nothing here clears the cache, so it outlives scene loads and Engine.Reset: TimeLevelCtrl
    /// and ChallengeLevelCtrl get the very same Ball_Net clip, on every load.
    /// </summary>
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public static void Register()
    {
        // Registration order sets the indices LoadLevel uses: Logo is 0, GameScene 1 and tk2dDemo
        // 2.
        Engine.AddScene("Logo", Logo);
        Engine.AddScene("GameScene", Game);
        Engine.AddScene("tk2dDemo", Demo);
    }

    /// <summary>A sound asset: the same clip on every load, as the engine keeps it.</summary>
    static AudioClip Clip(string name)
    {
        if (!clips.ContainsKey(name))
        {
            clips[name] = new AudioClip(name);
        }
        return clips[name];
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        // A root object is destroyed by the next scene load unless it was marked by
        // DontDestroyOnLoad.
        g.transform.parent = parent == null ? null : parent.transform;
        return g;
    }

    static T Make<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject g = Make(name, parent);
        // Hidden while building, so no OnDisable runs and LoadPending does not wake it; its
        // scripts get Awake and OnEnable only when something activates it, and its children stay
        // out of Update and Find until then.
        g.SetActive(false);
        return g;
    }

    static void Camera()
    {
        Camera camera = Make<Camera>("Main Camera", null);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    static void Logo()
    {
        Camera();
        Make<LogoScript>("Logo", null);
    }

    static void Demo()
    {
        Camera();
        Make<tk2dDemoButtonController>("DemoObject", null).gameObject.AddComponent<tk2dDemoReloadController>();
    }

    static void Game()
    {
        Camera();
        ButtonCtrl ui = Make<ButtonCtrl>("UI", null);
        ui.BGMusic = Clip("BGMusic");
        ui.ButtonMusic = Clip("ButtonMusic");

        ui.TitleBG = Make("TitleBG", ui.gameObject);
        BallSManage balls = ui.TitleBG.AddComponent<BallSManage>();
        // Prefab takes the object out of the scene, so it gets no Update and Find misses it;
        // components added afterwards, like this Rigidbody2D, still go with every clone.
        balls.Ball_basic = Engine.Prefab(Make<tk2dSprite>("TitleBall", null).gameObject);
        balls.Ball_basic.AddComponent<Rigidbody2D>();
        balls.finger = Engine.Prefab(Make<tk2dSprite>("Finger", null).gameObject);
        Make<startbuttonROATE>("StartButton", ui.TitleBG);
        ui.icon = Make<tk2dSlicedSprite>("SoundButton", ui.TitleBG);
        ui.SelectBG = Hidden("SelectBG", ui.gameObject);
        ui.StartBG = Hidden("StartBG", ui.gameObject);
        ui.PauseButton = Make<BoxCollider>("PauseButton", ui.StartBG);
        GameObject hoop = Make("BasketballFrame", ui.StartBG);
        hoop.transform.position = new Vector3(4.5f, 0, 0);
        Make<tk2dSpriteAnimator>("Net", hoop);
        foreach (string tag in new[] { "LeftPoint", "RightPoint", "ScoreJudgeUp", "ScoreJudgeDown", "LeftNetTrigger", "RightNetTrigger", "MiddleNetTrigger", "Floor" })
        {
            // Each collider's tag equals its name; Floor sits under StartBG and the rest under the
            // hoop, so the hit command only finds them while StartBG is active.
            Make<Collider2D>(tag, tag == "Floor" ? ui.StartBG : hoop).tag = tag;
        }
        ui.HelpBG = Hidden("HelpBG", ui.gameObject);
        ui.PauseBG = Hidden("PauseBG", ui.gameObject);
        ui.ResultBG = Hidden("ResultBG", ui.gameObject);
        ui.ResultBG2 = Hidden("ResultBG2", ui.gameObject);
        ui.ExitBG = Hidden("ExitBG", ui.gameObject);

        // The ball gets its body, trigger and launcher before it becomes a prefab, so each copy
        // has all three; the hit command looks for a balltrigger on a moving body.
        tk2dSprite ball = Make<tk2dSprite>("Ball", null);
        ball.gameObject.AddComponent<Rigidbody2D>();
        ball.gameObject.AddComponent<balltrigger>();
        ball.gameObject.AddComponent<BallLauncher>();
        Engine.Prefab(ball.gameObject);

        ui.TimeLevel = Hidden("TimeLevel", ui.gameObject);
        TimeLevelCtrl time = ui.TimeLevel.AddComponent<TimeLevelCtrl>();
        time.ballprefab = ball;
        time.num_3 = Hidden("3", ui.TimeLevel);
        time.num_2 = Hidden("2", ui.TimeLevel);
        time.num_1 = Hidden("1", ui.TimeLevel);
        time.num_go = Hidden("GO", ui.TimeLevel);
        time.gameTime = Make<tk2dTextMesh>("GameTime", ui.TimeLevel);
        time.timelevelscoreText = Make<tk2dTextMesh>("Score", ui.TimeLevel);
        // Four objects in this scene are named Score, under different parents;
        // GameObject.Find("Score") would return whichever active one was made first, while these
        // fields point at each directly.
        time.Score_TimeText = Make<tk2dTextMesh>("Score", ui.ResultBG);
        time.Top1_TimeText = Make<tk2dTextMesh>("Top1", ui.ResultBG);
        time.Top2_TimeText = Make<tk2dTextMesh>("Top2", ui.ResultBG);
        time.Top3_TimeText = Make<tk2dTextMesh>("Top3", ui.ResultBG);
        time.Ball_Net = Clip("Ball_Net");
        time.Ball_Floor = Clip("Ball_Floor");
        time.Ball_Kuang = Clip("Ball_Kuang");
        time.PauseButton = ui.PauseButton;

        ui.ChallengeLevel = Hidden("ChallengeLevel", ui.gameObject);
        ChallengeLevelCtrl challenge = ui.ChallengeLevel.AddComponent<ChallengeLevelCtrl>();
        challenge.ball = ball;
        challenge.disorder1 = Obstacle("Disorder1", DisorderCtrl.disorderType.normal);
        challenge.disorder2 = Obstacle("Disorder2", DisorderCtrl.disorderType.moveup);
        challenge.disorder3 = Obstacle("Disorder3", DisorderCtrl.disorderType.moveleft);
        challenge.ScoreImage1 = Hidden("ScoreImage1", ui.ChallengeLevel);
        challenge.ScoreImage2 = Hidden("ScoreImage2", ui.ChallengeLevel);
        challenge.ScoreImage3 = Hidden("ScoreImage3", ui.ChallengeLevel);
        challenge.BasketballFrame = hoop;
        challenge.ChallengeLevelScoreText = Make<tk2dTextMesh>("Score", ui.ChallengeLevel);
        challenge.ScoreText = Make<tk2dTextMesh>("Score", ui.ResultBG2);
        challenge.Top1Text = Make<tk2dTextMesh>("Top1", ui.ResultBG2);
        challenge.Top2Text = Make<tk2dTextMesh>("Top2", ui.ResultBG2);
        challenge.Top3Text = Make<tk2dTextMesh>("Top3", ui.ResultBG2);
        challenge.Ball_Net = Clip("Ball_Net");
        challenge.Ball_Floor = Clip("Ball_Floor");
        challenge.Ball_Kuang = Clip("Ball_Kuang");
        challenge.PauseButton = ui.PauseButton;
    }

    static tk2dSprite Obstacle(string name, DisorderCtrl.disorderType type)
    {
        tk2dSprite obstacle = Make<tk2dSprite>(name, null);
        // The type is set on the prefab; clones copy fields member by member, so each spawned
        // obstacle keeps it.
        obstacle.gameObject.AddComponent<DisorderCtrl>().disordertype = type;
        Engine.Prefab(obstacle.gameObject);
        return obstacle;
    }
}
