/*
 * The first LCAnim call puts the camera 3 up and 8 back along z from the car; after that, each
 * Update circles the car at 30 degrees a second while facing it.
 */
using UnityEngine;

public class OrbitCam : MonoBehaviour {

	bool isOrbiting;

	public void LCAnim () {
		if (!isOrbiting) {
			isOrbiting = true;
			transform.position = RCC_CarControllerV3.instance.transform.position + new Vector3 (0, 3, -8);
		}
	}

	void Update () {
		if (isOrbiting) {
			transform.RotateAround (RCC_CarControllerV3.instance.transform.position, Vector3.up, 30 * Time.deltaTime);
			transform.LookAt (RCC_CarControllerV3.instance.transform);
		}
	}
}
