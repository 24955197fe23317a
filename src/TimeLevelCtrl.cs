/*
 * Runs a 40-second timed shooting level. Enabling it resets the clock and score and hooks the
 * level-start event to a 3, 2, 1, Go countdown chained through iTween callbacks. The last callback
 * starts play and spawns the first ball. Update then counts the clock down once per second, spawns
 * a ball each time balltrigger.isLaunch is raised, and raises game over at zero. Disabling it
 * unhooks the event and merges the final score into the saved top-three table.
 */
using UnityEngine;
using System.Collections;

public class TimeLevelCtrl : MonoBehaviour
{
	public tk2dSprite ballprefab;
	public static TimeLevelCtrl Instance = null;
	public GameObject num_1;	
	public GameObject num_2;	
	public GameObject num_3;
	public GameObject num_go;
	public static int timelevelScore;
	public tk2dTextMesh gameTime;
	public tk2dTextMesh timelevelscoreText;
	public tk2dTextMesh Score_TimeText;
	public tk2dTextMesh Top1_TimeText;
	public tk2dTextMesh Top2_TimeText;
	public tk2dTextMesh Top3_TimeText;
	public AudioClip Ball_Net;
    public AudioClip Ball_Floor;
    public AudioClip Ball_Kuang;
	private float gametime = 40.0f;
	/// <summary>
	/// Seconds until the next clock tick. It also runs down before play starts, so the first tick
	/// can come on the first frame after gameStart.
	/// </summary>
	private float cd = 1.0f;
	public BoxCollider PauseButton;

	void Awake()
	{
		Instance=this;
		// Must run before any CYVETOPrefs call, or reads return 0 and writes are dropped; the
		// prefix set here also replaces the default one that PlayerPrefsController keys are built
		// from.
		CYVETOPrefs.Init ("1993");
	}
	
	void OnEnable()
	{
		PauseButton.enabled = false;
		ButtonCtrl.levelType = 1;
		GameEventCtrl.TimeLevelStart += Tween1;
		gametime = 40.0f;
		GameEventCtrl.gameOver = false;
		balltrigger.isLaunch = false;
		balltrigger.gameOver = false;
		timelevelScore = 0;
		timelevelscoreText.text = timelevelScore.ToString("0");		
		gameTime.text = gametime.ToString("00.0");
	}
	
	void OnDisable()
	{
		GameEventCtrl.TimeLevelStart -= Tween1;
		ShowTopScore(timelevelScore, CYVETOPrefs.GetInt("Top1_Time"), CYVETOPrefs.GetInt("Top2_Time"), CYVETOPrefs.GetInt("Top3_Time"));		
	}

	void Update()
	{
		cd = cd - Time.deltaTime;
		// When a tick brings gametime to 0, the game-over branch below clears gameStart in the
		// same frame, so the clock stops at 0.
		if(GameEventCtrl.gameStart && gametime>=0 && cd<=0)
		{
			gametime --;
			gameTime.text = gametime.ToString();
			timelevelscoreText.text = timelevelScore.ToString();
			cd = 1.0f;
		}
		if(GameEventCtrl.gameOver==false && gametime <=0)
		{
			GameEventCtrl.gameOver = true;
			GameEventCtrl.gameStart = false;
			GameEventCtrl.TriggerGameOver();			
		}
		if(balltrigger.isLaunch && !GameEventCtrl.gameOver)
		{
			balltrigger.isLaunch = false;
			// The flag is cleared first so that one launch spawns exactly one ball, 0.1 seconds
			// later.
			StartCoroutine("BallSpawn");
		}
		
	}

	IEnumerator BallSpawn()
	{
		yield return new WaitForSeconds(0.1f);
		ballprefab.Spawn(new Vector3(-3,0,0));
	}

	void Tween1()
	{
		num_3.SetActive(true);		
		// iTween calls the oncomplete method by name on gameObject, so Tween2, Tween3, TweenGo and
		// StartGame must keep these names. Each step lasts one second and scales its digit down
		// from 1.5.
		iTween.ScaleFrom(num_3.gameObject, iTween.Hash("scale", new Vector3(1.5f,1.5f,0), "time", 1.0f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "Tween2"));
	}

	void Tween2()
	{
		num_3.SetActive(false);		
		num_2.SetActive(true);
		iTween.ScaleFrom(num_2.gameObject, iTween.Hash("scale", new Vector3(1.5f,1.5f,0), "time", 1.0f, "easetype",iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "Tween3"));
	}

	void Tween3()
	{
		num_2.SetActive(false);		
		num_1.SetActive(true);
		iTween.ScaleFrom(num_1.gameObject, iTween.Hash("scale", new Vector3(1.5f,1.5f,0), "time", 1.0f, "easetype",iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "TweenGo"));
	}

	void TweenGo()
	{
		num_1.SetActive(false);		
		num_go.SetActive(true);
		iTween.ScaleFrom(num_go.gameObject, iTween.Hash("scale", new Vector3(1.5f,1.5f,0), "time", 1.0f, "easetype",iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "StartGame"));
	}		
	
	void StartGame()
	{
		num_go.SetActive(false);
		GameEventCtrl.gameStart = true;    
		PauseButton.enabled = true;
		ballprefab.Spawn(new Vector3(-3,0,0));
	}

	void ShowTopScore(int Score,int Top1, int Top2, int Top3)
	{
		// The arguments are ignored; the three stored scores are read again, and a missing key
		// gives 0.
		Top1 = CYVETOPrefs.GetInt("Top1_Time");
		Top2 = CYVETOPrefs.GetInt("Top2_Time");
		Top3 = CYVETOPrefs.GetInt("Top3_Time");
		int maxTop1Top2 = Mathf.Max(Top1,Top2);
		int MaxTop3Score;
		int MinTop1Top2 = Mathf.Min(Top1,Top2);
		int MinTop3Score = Mathf.Min(Top3,Score);
		MaxTop3Score = Mathf.Max(Top3,Score);
		// Top1 is the largest of the four values, and the branches below pick the second and
		// third. For stored 30, 20, 10 and score 25, the pair maxima are 30 and 25, so Top2 = 25
		// and Top3 = max(20, 10) = 20. With score 50 instead, the result is 50, 30, 20.
		Top1 = Mathf.Max(maxTop1Top2,MaxTop3Score);
		if(maxTop1Top2>=MaxTop3Score)
		{
			if(MinTop1Top2>=MaxTop3Score)
			{
				Top2 = MinTop1Top2;
				Top3 = MaxTop3Score;
			}
			else if (MinTop1Top2 < MaxTop3Score)
			{
				Top2 = MaxTop3Score;
				Top3 = Mathf.Max(MinTop1Top2,MinTop3Score);
			}			
		}
		else if (maxTop1Top2 < MaxTop3Score)
		{
			if(MinTop3Score >= maxTop1Top2)
			{
				Top2 = MinTop3Score;
				Top3 = maxTop1Top2;
			}
			else if (MinTop3Score < maxTop1Top2)
			{
				Top2 = maxTop1Top2;
				Top3 = Mathf.Max(MinTop1Top2,MinTop3Score);
			}			
		}

		CYVETOPrefs.SetInt("Top1_Time", Top1);
		CYVETOPrefs.SetInt("Top2_Time", Top2);
		CYVETOPrefs.SetInt("Top3_Time", Top3);
		Top1_TimeText.text = Top1+"";
		Top2_TimeText.text = Top2+"";
		Top3_TimeText.text = Top3+"";
		Score_TimeText.text = Score+"";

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
	
	
	
}
