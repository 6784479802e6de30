/*
 * Runs the car's power meter. value refills at 0.1 per second while the power is off (0 to 1 in 10
 * s) and drains at 0.03 per second while GameManager.isPowerEnable is on (about 33 s from full).
 * Once the meter is empty with the power on, disablePower is invoked after 2 s to switch it off.
 * The meter is shown only when the saved upgrade status for the selected car is 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class fillingscript : MonoBehaviour {
	public Image fillBar,emptyingBar;
	public static fillingscript instance;
	public GameObject fillsetup;
	bool increase;
	public float value;
	void Start () {
		instance = this;
		fillsetup.SetActive (false);
		// The key is the prefix followed by the car number, so car 2 reads "CarupgareStatus2".
		if (PlayerPrefs.GetInt ("CarupgareStatus" + PlayerPrefs.GetInt ("SelectedCar")) == 1) {
			fillsetup.SetActive (true);

		}
	}
	// Update is called once per frame
	void Update () {
		print ("power"+GameManager.instance.isPowerEnable);
		if (value < 1&&!GameManager.instance.isPowerEnable) {
			value = value + (Time.deltaTime*0.1f);
			value = Mathf.Clamp (value, 0, 1);

		}
		if (GameManager.instance.isPowerEnable) {
			value = value - (Time.deltaTime*0.03f);
			value = Mathf.Clamp (value, 0, 1);

		}
		if (value == 0&&GameManager.instance.isPowerEnable) {
			Invoke ("disablePower", 2f);
		}
		fillBar.fillAmount = value;
	}
	public void disablePower()
	{
		GameManager.instance.isPowerEnable = false;

	}
}
