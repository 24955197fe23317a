using UnityEngine;
using System.Collections;

public enum AudioState { turnOff, turnOn }

public class LogoScript : MonoBehaviour {

	// Use this for initialization

	void Start () {
		StartCoroutine("wait");
	}

	/// <summary>
	/// Waits 2.2 seconds, then loads scene index 1 from the build settings.
	/// </summary>
	IEnumerator wait() {
		yield return new WaitForSeconds (2.2f);
		Application.LoadLevel (1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
