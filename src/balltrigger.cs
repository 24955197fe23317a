/*
 * Scores one ball's shot from the 2D triggers it passes through. Side markers lower the shot's
 * points, and passing the upper then the lower score judge awards them. The floor ends a challenge
 * run, or recycles the ball in timed mode (level type 1), and the first net trigger after the
 * upper judge slows the ball and plays a net animation. The static fields are shared by every ball
 * and other controllers, while the per-shot flags reset in OnEnable.
 */
using UnityEngine;

public class balltrigger : MonoBehaviour
{
    //变量好多
    public static bool isLaunch = false;
    public static bool gameOver = false;
    public static bool touchFloor = false;//碰地板
    bool readyToScore = false;
    bool isScore = false;//进了
    bool netHitOnce = false;
    public static int judge = 0;
    /// <summary>
    /// Points for the next basket, cut by each side-marker hit but never below 1: 3, then 2, then
    /// 1, then still 1. Being static, it is not reset here.
    /// </summary>
    public static int score = 3;

    tk2dSpriteAnimator Net;

    /// <summary>
    /// Paired with the removal in OnDisable, so re-enabling a ball does not add a second handler;
    /// a reused ball starts its shot anew.
    /// </summary>
    private void OnEnable()
    {
        // Clears the per-shot flags so a recycled ball can score again.
        readyToScore = isScore = netHitOnce = false;
        GameEventCtrl.GameRecycle += GameRecycle;
        // Net is only assigned when an object named Net exists.
        if (GameObject.Find("Net") != null)
        {
            Net = GameObject.Find("Net").GetComponent<tk2dSpriteAnimator>();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter2D(Collider2D other)
    {
        //当小球碰到左、右分界线
        if ((other.tag == "LeftPoint" || other.tag == "RightPoint") && !gameOver)
        {
            //音效
            if (ButtonCtrl.levelType == 1)
            {
                TimeLevelCtrl.Instance.PlayEffectMusicKuang();
            }
            if (ButtonCtrl.levelType == 2)
            {
                ChallengeLevelCtrl.Instance.PlayEffectMusicKuang();
            }

            if (score > 1)
            {
                score--;
            }

          
        }
        if (other.tag == "Floor")
        {
            if (ButtonCtrl.levelType == 2)
            {
                ChallengeLevelCtrl.Instance.PlayEffectMusicFloor();
            }
            //挑战模式的game over
            if (!isScore && ButtonCtrl.levelType == 2 && !gameOver)
            {
                // Set before raising the event; since gameOver is static, later floor hits by any
                // ball skip this block.
                gameOver = true;
                GameEventCtrl.TriggerGameOver2();
            }
            if (ButtonCtrl.levelType == 1)
            {
                this.Recycle();
            }

        }
        if (other.tag == "ScoreJudgeUp")
        {
            if (readyToScore == false && touchFloor == false)
            {
                // Scoring needs the upper judge first, so a ball that reaches the lower judge from
                // below never sets readyToScore and is not counted.
                readyToScore = true;
            }

        }
        if (other.tag == "ScoreJudgeDown")
        {
            if (readyToScore == true && touchFloor == false)
            {
                // Keeps a second pass through the lower judge from adding points twice.
                if (isScore == false)
                {
                    isScore = true;
                    if (ButtonCtrl.levelType == 2)
                    {
                        // Adds the current value, for example 2 after one side-marker hit.
                        ChallengeLevelCtrl.challengeLevelScore += score;
                        ChallengeLevelCtrl.Instance.ShowScoreImage(score);
                    }

                    if (ButtonCtrl.levelType == 1)
                    {
                        TimeLevelCtrl.timelevelScore += score;
                    }
                }
            }
        }
        //撞网的动画效果
        if (readyToScore == true && other.tag == "LeftNetTrigger" && netHitOnce == false)
        {
            // Only the first net trigger in a shot reacts; it cuts speed by 10%, e.g. 10 to 9.
            netHitOnce = true;
            GetComponent<Rigidbody2D>().velocity *= 0.9f;
            Net.Play("Left");
        }
        if (readyToScore == true && other.tag == "RightNetTrigger" && netHitOnce == false)
        {
            netHitOnce = true;
            if (ButtonCtrl.levelType == 1)
            {
                TimeLevelCtrl.Instance.PlayEffectMusicNet();
            }
            if (ButtonCtrl.levelType == 2)
            {
                ChallengeLevelCtrl.Instance.PlayEffectMusicNet();
            }
            
            GetComponent<Rigidbody2D>().velocity *= 0.9f;

            Net.Play("Right");
        }
        if (readyToScore == true && other.tag == "MiddleNetTrigger" && netHitOnce == false)
        {
            netHitOnce = true;
            GetComponent<Rigidbody2D>().velocity *= 0.9f;
            Net.Play("Middle");
        }
    }

    void GameRecycle()
    {
        this.Recycle();
    }
    private void OnDisable()
    {
        GameEventCtrl.GameRecycle-= GameRecycle;
    }
}
