/*
 * Spawns a ball copy every five seconds while enabled and shows a finger marker that follows the
 * mouse or touch while the button is held. OnEnable schedules the repeating spawn only if it is
 * not already scheduled, and OnDisable cancels it. The marker is created on the first press and
 * reused afterwards.
 */
using UnityEngine;

public class BallSManage : MonoBehaviour
{
    public GameObject Ball_basic;
    public GameObject finger = null;
    private bool ismoveing = false;
    GameObject fingertemp;

    private void ballOut()
    {
        GameObject ball = Instantiate(Ball_basic) as GameObject;
        // Balls appear at height 3 with x chosen at random between -3.5 and 3.
        ball.gameObject.transform.position = new Vector3(Random.Range(-3.5f, 3f), 3, 0);
    }
    void OnEnable()
    {
        if (!IsInvoking("ballOut"))
        {
            InvokeRepeating("ballOut", 5, 5);
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if(Input.GetMouseButtonDown(0))
        {
            if (fingertemp == null)
            {
                // The first press only creates the marker; positioning and following begin with
                // later presses.
                fingertemp = Instantiate(finger) as GameObject;
            }
            else
            {
                fingertemp.gameObject.SetActive(true);
                fingertemp.gameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // The marker sits 0.1 right of and 0.1 below the pointer, flattened to z = 0.
                fingertemp.gameObject.transform.position = new Vector3(fingertemp.gameObject.transform.position.x + 0.1f, fingertemp.gameObject.transform.position.y - 0.1f, 0);
                ismoveing = true;
            }
        }
        if (ismoveing)
        {
            fingertemp.gameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            fingertemp.gameObject.transform.position = new Vector3(fingertemp.gameObject.transform.position.x + 0.1f, fingertemp.gameObject.transform.position.y - 0.1f, 0);
        }
        if (Input.GetMouseButtonUp(0) && fingertemp != null)
        {
            ismoveing = false;
          fingertemp.gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        this.CancelInvoke("ballOut");
    }
}
