/*
 * Holds the game's static events and flags so panels, level controllers and obstacles can signal
 * each other without direct references. Each Trigger method raises its event only when it has
 * subscribers, so raising an event with none attached does nothing.
 */
using UnityEngine;

public class GameEventCtrl : MonoBehaviour
{
    public delegate void GameEvent();
    public static event GameEvent GameStart;
    public static event GameEvent GameOver;
    public static event GameEvent GameOver2;
    public static event GameEvent TimeLevelStart;
    public static event GameEvent GameRecycle;
    public static event GameEvent ChallengeLevelStart;
    /// <summary>
    /// Shared static flags; ButtonCtrl clears gameStart on returning to the title and gameOver on
    /// restart.
    /// </summary>
    public static bool gameStart;
    public static bool gameOver = false;

    public static void TriggerGameStart()
    {
        if (GameStart != null)
        {
            GameStart();
        }
    }
    public static void TriggerGameOver()
    {
        if (GameOver != null)
        {
            GameOver();
        }
    }
    public static void TriggerGameOver2()
    {
        if (GameOver2 != null)
        {
            GameOver2();
        }
    }
    public static void TriggerTimeLevelStart()
    {
        if (TimeLevelStart != null)
        {
            TimeLevelStart();
        }
    }
    public static void TriggerGameRecycle()
    {
        if (GameRecycle != null)
        {
            GameRecycle();
        }
    }

	public static void TriggerChallengeLevelStart ()
	{
		if (ChallengeLevelStart != null)
		{
			ChallengeLevelStart ();
		}
	}
}
