using UnityEngine;

public class RotateCam : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at 6 degrees per second, so a full turn takes 60 seconds.
		transform.RotateAround (transform.position, Vector3.up, 6 * Time.deltaTime);


	}
}
