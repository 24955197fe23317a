using UnityEngine;

// A simple controller demonstrating how to handle button presses/touches
// This uses generic UI messaging system, and could easily be extended to work with other similar components
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour {
    /// <summary>
    /// Starts at zero, so the object stays still until a button sets a speed.
    /// </summary>
    float spinSpeed = 0.0f;
	// Update is called once per frame
	void Update () {
        // Rotate takes degrees, so spinSpeed is degrees per second; 4 gives a slow turn.
        transform.Rotate( Vector3.up, spinSpeed * Time.deltaTime );
	}

    // Wired up to buttons
    void SpinLeft() {
      spinSpeed = 4;      
    }

    // Wired up to buttons
    void SpinRight() {
        spinSpeed = -4;      
    }

    void StopSpinning() {
        spinSpeed = 0;
    }
}
