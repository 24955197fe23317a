/*
 * Runs the challenge mode: a ball, optional obstacles and a possibly moving basket are laid out
 * per level number, and each score advances to the next level. OnEnable resets the level to 1, the
 * score to 0 and the basket position, then LoadLevel builds the first layout. ShowScoreImage shows
 * a score badge, after which the delay coroutine recycles the level's objects through
 * GameEventCtrl and loads the next level. On disable the score is merged into a stored top-three
 * list.
 */
using UnityEngine;
using System.Collections;

public class ChallengeLevelCtrl : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other scripts reach the most recently awakened instance statically.
    /// </summary>
    public static ChallengeLevelCtrl Instance;
    public tk2dSprite disorder1;
    public tk2dSprite disorder2;
    public tk2dSprite disorder3;
    public tk2dSprite ball;
    public GameObject ScoreImage1;
    public GameObject ScoreImage2;
    public GameObject ScoreImage3;
    public GameObject BasketballFrame;
    public tk2dTextMesh ScoreText;
    public tk2dTextMesh Top1Text;
    public tk2dTextMesh Top2Text;
    public tk2dTextMesh Top3Text;
    /// <summary>
    /// Static so ButtonCtrl's share text can read it; it is reset to 0 each time this object is
    /// enabled.
    /// </summary>
    public static int challengeLevelScore;
    public tk2dTextMesh ChallengeLevelScoreText;
    public AudioClip Ball_Net;
    public AudioClip Ball_Floor;
    public AudioClip Ball_Kuang;

    /// <summary>
    /// Current level, starting at 1; delay increments it after each score, and LoadLevel gives all
    /// values from 22 up the same layout.
    /// </summary>
    public static int challengeLevel = 1;

    public BoxCollider PauseButton;
    void Awake()
    {
        Instance = this;
        iTween.Init(ScoreImage1.gameObject);
        iTween.Init(ScoreImage2.gameObject);
        iTween.Init(ScoreImage3.gameObject);
        iTween.Init(BasketballFrame.gameObject);
        CYVETOPrefs.Init("1993");
    }

    void OnEnable()
    {
        GameEventCtrl.GameOver2 += GameOver2;
        PauseButton.enabled = true;
        BasketballFrame.transform.position = new Vector3(4.5f, 0, 0);
        ButtonCtrl.levelType = 2;
        challengeLevel = 1;
        balltrigger.gameOver = false;
        LoadLevel(1);
        challengeLevelScore = 0;
        ChallengeLevelScoreText.text = challengeLevelScore + "";
    }
    void GameOver2()
    {
        PauseButton.enabled = false;
    }
    void Update()
    {
        ChallengeLevelScoreText.text = challengeLevelScore + "";
    }
    public void LoadLevel(int levelNum)
    {
        PauseButton.enabled = true;
        // Stopping the basket's tween first keeps an earlier level's motion from carrying into
        // this one.
        iTween.Stop(BasketballFrame);
        BasketballFrame.transform.position = new Vector3(4.5f, 0, 0);
        // Every level starts with a ball at (-3, 0) before any level-specific obstacles.
        ball.Spawn(new Vector3(-3f, 0, 0));
        // Levels 1 to 7 keep the basket still with up to two obstacles, 8 to 14 add the vertical
        // basket loop and 15 to 21 the horizontal one; level 1 has no obstacles. For example,
        // level 9 spawns disorder1 at (0, 1.6) and starts the vertical loop.
        switch (levelNum)
        {
            case 1:
                break;
            case 2:
                disorder1.Spawn(new Vector3(0, 1.6f, 0));
                break;
            case 3:
                disorder2.Spawn(new Vector3(-0.35f, 1.45f, 0));
                break;
            case 4:
                disorder3.Spawn(new Vector3(1.9f, 0.07f, 0));
                break;
            case 5:
                disorder1.Spawn(new Vector3(0, 1f, 0));
                disorder1.Spawn(new Vector3(0, 2.5f, 0));
                break;
            case 6:
                disorder1.Spawn(new Vector3(-1, 1.5f, 0));
                disorder2.Spawn(new Vector3(-0.5f, 2, 0));
                break;
            case 7:
                disorder2.Spawn(new Vector3(0, 2.5f, 0));
                disorder2.Spawn(new Vector3(0, 0.3f, 0));
                break;
            case 8:
                BasketballFrameTween();
                break;
            case 9:
                disorder1.Spawn(new Vector3(0, 1.6f, 0));
                BasketballFrameTween();
                break;
            case 10:
                disorder2.Spawn(new Vector3(-0.35f, 1.45f, 0));
                BasketballFrameTween();
                break;
            case 11:
                disorder3.Spawn(new Vector3(-0.35f, 1.45f, 0));
                BasketballFrameTween();
                break;
            case 12:
                BasketballFrameTween();
                disorder1.Spawn(new Vector3(0, 1.5f, 0));
                disorder1.Spawn(new Vector3(0, 2.5f, 0));
                break;
            case 13:
                BasketballFrameTween();
                disorder1.Spawn(new Vector3(0, 1, 0));
                disorder2.Spawn(new Vector3(-0.5f, 2.5f, 0));
                break;
            case 14:
                BasketballFrameTween();
                disorder2.Spawn(new Vector3(0, 2.5f, 0));
                disorder2.Spawn(new Vector3(0, 0.3f, 0));
                break;
			case 15:
				BasketballFrameTween1 ();
				break;
			case 16:
				disorder1.Spawn(new Vector3(0, 1.6f, 0));
				BasketballFrameTween1 ();
				break;
			case 17:
				disorder2.Spawn(new Vector3(-0.35f, 1.45f, 0));
				BasketballFrameTween1 ();
				break;
			case 18:
				disorder3.Spawn(new Vector3(-0.35f, 1.45f, 0));
				BasketballFrameTween1 ();
				break;
			case 19:
				BasketballFrameTween1 ();
				disorder1.Spawn(new Vector3(0, 1, 0));
				disorder1.Spawn(new Vector3(0, 2.5f, 0));
				break;
			case 20:
				BasketballFrameTween1 ();
				disorder1.Spawn(new Vector3(0, 1.4f, 0));
				disorder2.Spawn(new Vector3(-0.5f, 2.3f, 0));
				break;
			case 21:
				BasketballFrameTween1 ();
				disorder2.Spawn(new Vector3(0, 2.5f, 0));
				disorder2.Spawn(new Vector3(0, 0.3f, 0));
				break;
        }
		// Levels past 21 fall outside the switch and all reuse the level 21 layout.
		if(levelNum >=22)
		{
			BasketballFrameTween1 ();
			disorder2.Spawn(new Vector3(0, 2.5f, 0));
			disorder2.Spawn(new Vector3(0, 0.3f, 0));
		}

    }
    public void ShowScoreImage(int score)
    {
        // The pause button stays off while the badge animates and the next level is prepared;
        // delay turns it back on.
        PauseButton.enabled = false;
        if (score == 1)
        {
            ScoreImage1.SetActive(true);
            // ScaleFrom grows the badge from half size to its set scale over 1.5 s. A score other
            // than 1, 2 or 3 shows no badge but still advances the level.
            iTween.ScaleFrom(ScoreImage1.gameObject, new Vector3(0.5f, 0.5f, 1), 1.5f);
        }
        if (score == 2)
        {
            ScoreImage2.SetActive(true);
            iTween.ScaleFrom(ScoreImage2.gameObject, new Vector3(0.5f, 0.5f, 1), 1.5f);
        }
        if (score == 3)
        {
            ScoreImage3.SetActive(true);
            iTween.ScaleFrom(ScoreImage3.gameObject, new Vector3(0.5f, 0.5f, 1), 1.5f);
        }
        StartCoroutine("delay");

    }
    IEnumerator delay()
    {
        // The 2 s wait outlasts the 1.5 s badge animation before the badges are hidden.
        yield return new WaitForSeconds(2);
        ScoreImage1.SetActive(false);
        ScoreImage2.SetActive(false);
        ScoreImage3.SetActive(false);
        PauseButton.enabled = true;
        ChallengeLevelCtrl.challengeLevel++;
        // Recycling before LoadLevel lets GameRecycle subscribers, such as DisorderCtrl obstacles,
        // leave the scene before the next layout spawns its own.
        GameEventCtrl.TriggerGameRecycle();
        LoadLevel(ChallengeLevelCtrl.challengeLevel);

    }

    /// <summary>
    /// Merges Score into the three stored best scores: the two old leaders and the pair of old
    /// third and new score are each split into max and min, then ranked. Example: stored 50, 30, 10
    /// with score 40 give maxTop12 50, minTop12 30, maxTop3Score 40, minTop3Score 10; since 50
    /// &gt;= 40 and 30 &lt; 40, the result is 50, 40, 30.
    /// </summary>
    void ShowTopScore(int Score, int Top1, int Top2, int Top3)
    {
        Top1 = CYVETOPrefs.GetInt("Top1_Challenge");
        Top2 = CYVETOPrefs.GetInt("Top2_Challenge");
        Top3 = CYVETOPrefs.GetInt("Top3_Challenge");
        int maxTop3Score, minTop12;
        int maxTop12 = Mathf.Max(Top1, Top2);
        
        minTop12 = Mathf.Min(Top1, Top2);
        int minTop3Score = Mathf.Min(Top3, Score);
        maxTop3Score = Mathf.Max(Top3, Score);
        Top1 = Mathf.Max(maxTop12, maxTop3Score);
        if (maxTop12 >= maxTop3Score)
        {
            if (minTop12 >= maxTop3Score)
            {
                Top2 = minTop12;
                Top3 = maxTop3Score;
            }
            else if (minTop12 < maxTop3Score)
            {
                Top2 = maxTop3Score;
                Top3 = Mathf.Max(minTop12, minTop3Score);
            }
        }
        else if (maxTop12 < maxTop3Score)
        {
            if (minTop3Score >= maxTop12)
            {
                Top2 = minTop3Score;
                Top3 = maxTop12;
            }
            else if (minTop3Score < maxTop12)
            {
                Top2 = maxTop12;
                Top3 = Mathf.Max(minTop12, minTop3Score);
            }
        }
        CYVETOPrefs.SetInt("Top1_Challenge", Top1);
        CYVETOPrefs.SetInt("Top2_Challenge", Top2);
        CYVETOPrefs.SetInt("Top3_Challenge", Top3);
        Top1Text.text = Top1 + "";
        Top2Text.text = Top2 + "";
        Top3Text.text = Top3 + "";
        ScoreText.text = Score + "";
    }

    void OnDisable()
    {
        GameEventCtrl.GameOver2 -= GameOver2;
        // OpenBG disables this object on every panel change, and each disable records the current
        // score in the rankings and fills the result texts.
        ShowTopScore(challengeLevelScore, CYVETOPrefs.GetInt("Top1_Challenge"), CYVETOPrefs.GetInt("Top2_Challenge"), CYVETOPrefs.GetInt("Top3_Challenge"));
    }

    public void PlayEffectMusicKuang()
    {
        EffectMusicController.Instance.Play(Ball_Kuang);
    }
    public void PlayEffectMusicNet()
    {
        EffectMusicController.Instance.Play(Ball_Net);
    }
    public void PlayEffectMusicFloor()
    {
        EffectMusicController.Instance.Play(Ball_Floor);
    }
    private void BasketballFrameTween()
    {
        Tween1();
    }
    private void BasketballFrameTween1()
    {
        Tween11();
    }
    void Tween1()
    {
        // Tween1 runs once, lifting the basket from rest to y = 1 in 1 s; Tween2 and Tween3 then
        // name each other as oncomplete, swinging between y = -1 and y = 1 every 2 s until
        // iTween.Stop in LoadLevel ends the loop.
        iTween.MoveTo(BasketballFrame, iTween.Hash("position", new Vector3(4.5f, 1, 0), "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "Tween2", "oncompletetarget", gameObject));
    }
    void Tween2()
    {
        iTween.MoveTo(BasketballFrame, iTween.Hash("position", new Vector3(4.5f, -1, 0), "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "Tween3", "oncompletetarget", gameObject));
    }
    void Tween3()
    {
        iTween.MoveTo(BasketballFrame, iTween.Hash("position", new Vector3(4.5f, 1, 0), "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "Tween2", "oncompletetarget", gameObject));
    }
    void Tween11()
    {
        // The same loop on the x axis: first to x = 4, then between 5 and 4 every 2 s.
        iTween.MoveTo(BasketballFrame, iTween.Hash("position", new Vector3(4f, 0, 0), "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "Tween21", "oncompletetarget", gameObject));
    }
    void Tween21()
    {
        iTween.MoveTo(BasketballFrame, iTween.Hash("position", new Vector3(5f, 0, 0), "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "Tween31", "oncompletetarget", gameObject));
    }
    void Tween31()
    {
        iTween.MoveTo(BasketballFrame, iTween.Hash("position", new Vector3(4f, 0, 0), "time", 2f, "easetype", iTween.EaseType.linear, "oncomplete", "Tween21", "oncompletetarget", gameObject));
    }
}
