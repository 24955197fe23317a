using UnityEngine;

/// <summary>
/// Throws the ball it sits on: a press on the ball and a release give it the drag, times force, as
/// its velocity, once.
/// </summary>
public class BallLauncher : MonoBehaviour
{
    public float radius = 0.5f;
    public float force = 3.0f;
    private bool ispressed = false;
    private bool isthrown = false;
    Vector3 pressPosition;

    // Update is called once per frame
    void Update()
    {
        if (isthrown)
        {
            return;
        }
        // z is forced to 0, as BallSManage does, so only the 2D plane counts.
        Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pointer = new Vector3(pointer.x, pointer.y, 0);
        if (Input.GetMouseButtonDown(0))
        {
            // Only a press on the ball itself starts a throw.
            ispressed = Vector3.Distance(pointer, transform.position) <= radius;
            pressPosition = pointer;
        }
        if (ispressed && Input.GetMouseButtonUp(0))
        {
            ispressed = false;
            isthrown = true;
            GetComponent<Rigidbody2D>().velocity = (pointer - pressPosition) * force;
            // A new shot is worth 3 again, and the launch flag brings the next ball in time mode.
            balltrigger.score = 3;
            balltrigger.isLaunch = true;
        }
    }
}
