using UnityEngine;

public class HealthLookCam : MonoBehaviour {

	public GameObject cam;

	// Use this for initialization
	void Start () {

		cam = GameObject.Find ("RCCMainCamera");
	}
	
	// Update is called once per frame
	void Update () {
		// Turns the health bar toward the main camera every frame.
		transform.LookAt (cam.transform);
	}
}
