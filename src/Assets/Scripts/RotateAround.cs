using UnityEngine;

public class RotateAround : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about its own vertical axis at 100 degrees per second, independent of frame rate.
		transform.RotateAround (transform.position, Vector3.up, 100 * Time.deltaTime);
	}
}
