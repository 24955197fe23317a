using UnityEngine;

// A simple controller demonstrating how to handle button presses/touches
// This uses generic UI messaging system, and could easily be extended to work with other similar components
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
    void Reload() {
        // Reloads the active scene, so its objects restart from their initial state.
        Application.LoadLevel( Application.loadedLevel );
    }
}
