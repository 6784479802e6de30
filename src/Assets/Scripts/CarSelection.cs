using UnityEngine;

public class CarSelection : MonoBehaviour {

	void ShowCarSel()
	{
		Menu.instance.SendMessage ("ShowSelectdCar");
	}
	public void SelectCar(int car)
	{
		// Stored 1-based: Menu shows cars[SelectedCar - 1], so 0 would throw.
		PlayerPrefs.SetInt ("SelectedCar", car);
		ShowCarSel ();
	}
}
