using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public void SelectLevel(int level)
	{
		if (level > PlayerPrefs.GetInt ("LevelsUnlocked")) {
			print ("locked" + level);
			return;
		}
		PlayerPrefs.SetInt ("selectedLevel", level);
		// Five levels per theme, so level 7 gives (6 / 5) + 1 = theme 2.
		PlayerPrefs.SetInt ("selectedTheme", (level - 1) / 5 + 1);
		Loading.LevelToGo = "Theme" + PlayerPrefs.GetInt ("selectedTheme");
		Application.LoadLevel ("Loading");
	}
}
