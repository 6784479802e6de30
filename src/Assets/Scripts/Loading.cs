/*
 * On Start, requests a load of the scene named in the static LevelToGo.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public static string LevelToGo;

	void Start () {
		Application.LoadLevel (LevelToGo);
	}
}
