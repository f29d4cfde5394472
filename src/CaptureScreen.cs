using UnityEngine;

public class CaptureScreen : MonoBehaviour {

	int screenshotNumber;

	// Use this for initialization
	void Start () {
		screenshotNumber = PlayerPrefs.GetInt ("Screenshot", 1);

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.K)) {
			// Saves at twice the screen resolution. The saved counter keeps file names unique
			// across runs.
			Application.CaptureScreenshot("Screenshot" + screenshotNumber++ + ".png", 2); 
			PlayerPrefs.SetInt("Screenshot", screenshotNumber);
		}
	}

}
