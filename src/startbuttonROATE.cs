/*
 * Rocks the object about its z axis, reversing direction every five seconds.
 */
using UnityEngine;

public class startbuttonROATE : MonoBehaviour
{
    float r = 0.2f;
    float cd = 5.0f;
    void Start() {
    }
    
    // Update is called once per frame
    void Update () {
        // The step is per frame, so swing speed follows frame rate.
        transform.gameObject.transform.Rotate (0,0,-r);
        cd -= Time.deltaTime;
        if (cd <= 0.0f) {
            r = -r;
            cd = 5.0f;
        }
    }
}
