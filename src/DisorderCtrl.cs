/*
 * Moves an obstacle back and forth according to its type and calls Recycle on it when GameRecycle
 * fires. The event is subscribed in OnEnable and removed in OnDisable, so only active obstacles
 * respond.
 */
using UnityEngine;

public class DisorderCtrl : MonoBehaviour
{
    public enum disorderType
    {
        normal, moveup, moveleft
    }
    public disorderType disordertype;
    void Awake()
    {
        
            iTween.Init(gameObject);
    }
    void OnEnable()
    {
        GameEventCtrl.GameRecycle += GameRecycle;
        // A normal obstacle stays still; moveleft moves +1.5 then -1.5 on x over 1.5 s each, and
        // moveup moves +2 then -2 on y over 2 s each, each step's oncomplete starting the other.
        if (disordertype == disorderType.moveleft)
        {
            LeftMove();
        }
        else if (disordertype == disorderType.moveup)
        {
            UpMove();
        }
        else if (disordertype == disorderType.normal)
        { 
        }
    }

    void OnDisable()
    {
        GameEventCtrl.GameRecycle -= GameRecycle;
    }
    private void LeftMove()
    {
        // MoveAdd is relative, so the obstacle swings between where it was spawned and 1.5 units
        // to the right.
        iTween.MoveAdd(gameObject, iTween.Hash("amount", new Vector3(1.5f, 0, 0), "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "LeftMoveBack", "oncompletetarget", gameObject));
    }
    private void LeftMoveBack()
    {
        iTween.MoveAdd(gameObject, iTween.Hash("amount", new Vector3(-1.5f, 0, 0), "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "LeftMove", "oncompletetarget", gameObject));
    }
    private void UpMove()
    {
        iTween.MoveAdd(gameObject, iTween.Hash("amount", new Vector3(0, 2, 0), "time", 2, "easetype", iTween.EaseType.linear, "oncomplete", "UpMoveBack", "oncompletetarget", gameObject));
    }
    private void UpMoveBack()
    {
        iTween.MoveAdd(gameObject, iTween.Hash("amount", new Vector3(0, -2, 0), "time", 2, "easetype", iTween.EaseType.linear, "oncomplete", "UpMove", "oncompletetarget", gameObject));
    }
    private void GameRecycle()
    {
        this.Recycle();
    }
}
