using UnityEngine;

public class CameraAspectRatio : MonoBehaviour {
	// Use this for initialization
	void Start () {
			// Forces a 1.6 width-to-height ratio whatever the screen shape.
			Camera.main.aspect = 1.6f;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
