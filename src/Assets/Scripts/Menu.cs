/*
 * Drives the main menu scene by switching between page objects (menu, car selection, level
 * selection, settings, store, rate-us, quit). Start seeds PlayerPrefs defaults, shows the saved
 * car model and fills the level and coin labels. It then picks the opening page from the
 * "GoTOMenu" flag, which it resets after use. Each show method first calls hideAllPages, while
 * BackBtn, storeClose and the rate-us buttons toggle pages directly. More-games, achievements and
 * leaderboards are passed to the AdManager singleton.
 */
using UnityEngine;
using UnityEngine.UI; //enter script for UI
using UnityEngine.SceneManagement;
using System.Text;
public class Menu : MonoBehaviour
{
	public GameObject settingPanel;
	public GameObject storePanel;
	public GameObject quitPage;
	public GameObject menuPage, carselectionPage, rateUsPage, levelSelectionPage;
	public Text levelNum, Totalcoins;
	/// <summary>
	/// Set in Start, so other scripts can reach the menu once it has started.
	/// </summary>
	public static Menu instance;
	public GameObject MenuCar;
	/// <summary>
	/// Records whether the store was opened from the main menu page, so storeClose can return there
	/// instead of to car selection.
	/// </summary>
	bool isMenu;
	/// <summary>
	/// Indexed by SelectedCar - 1, so saved car 1 shows cars[0]; SelectedCar must lie in
	/// 1..cars.Length.
	/// </summary>
	public GameObject[] cars;
	public static bool AlreadyCame;
	void Start()
	{
		// Checked because AdManager.instance may be null; the saved selectedLevel is passed along
		// with the menu page type.
		if (AdManager.instance) {
			AdManager.instance.RunActions(AdManager.PageType.Menu, PlayerPrefs.GetInt ("selectedLevel"), 0);
		}
		// On first launch these default to car 1 and one unlocked level, so the car lookup and
		// level label below have valid values.
		if (!(PlayerPrefs.HasKey ("SelectedCar"))) {
			PlayerPrefs.SetInt ("SelectedCar", 1);
		}
		if (!(PlayerPrefs.HasKey ("LevelsUnlocked"))) {
			PlayerPrefs.SetInt ("LevelsUnlocked", 1);
		}
		for (int i = 0; i < cars.Length; i++) {
			cars [i].SetActive (false);
		}
		cars [PlayerPrefs.GetInt ("SelectedCar") - 1].SetActive (true);

		instance = this;
		SoundManager.instance.ChangeBGMusic (0, true);
		// Shows the unlocked count out of 25; for example 3 unlocked reads "3/ 25".
		levelNum.text = PlayerPrefs.GetInt ("LevelsUnlocked") + "/ 25";
		Totalcoins.text = PlayerPrefs.GetInt ("totalcoins").ToString ();
		showMenu ();
		hideAllPages ();
		// When the flag is "carselection", car selection opens once, and the flag becomes "Menu"
		// so later visits start on the main page.
		if (PlayerPrefs.GetString ("GoTOMenu") == "carselection") {
			showCarsection ();
			PlayerPrefs.SetString ("GoTOMenu", "Menu");
		} else {
			showMenu ();
		}
	}
	public void showLevelsection()
	{
		hideAllPages ();
		levelSelectionPage.SetActive (true);
	}
	public void showCarsection()
	{
		hideAllPages ();
		carselectionPage.SetActive (true);
	}
	public void showMenu()
	{
		hideAllPages ();
		menuPage.SetActive (true);
	
	}
	void Update()
	{
		
	}
		
	/// <summary>
	/// Re-reads SelectedCar so a car picked on the selection page is the one shown after going
	/// back.
	/// </summary>
	void ShowSelectdCar()
	{
		for (int i = 0; i < cars.Length; i++) {
			cars [i].SetActive (false);
		}
		print ("SelectedCar" + PlayerPrefs.GetInt ("SelectedCar"));
		cars [PlayerPrefs.GetInt ("SelectedCar") - 1].SetActive (true);
	}
	public void BackBtn()
	{
		ShowSelectdCar ();
		// Checked in this order, and only the first open panel is closed. Level selection steps
		// back to car selection; the other panels return to the main page.
		if (settingPanel.activeInHierarchy)
		{
			settingPanel.SetActive (false);
			menuPage.SetActive (true);
		}
		else if (storePanel.activeInHierarchy)
		{
			storePanel.SetActive (false);
			menuPage.SetActive (true);
		}
		else if (carselectionPage.activeInHierarchy) {
			carselectionPage.SetActive (false);
			menuPage.SetActive (true);
		} 
		else if (levelSelectionPage.activeInHierarchy) {
			levelSelectionPage.SetActive (false);
			carselectionPage.SetActive (true);
		} 


	}
	/// <summary>
	/// The show methods rely on this to leave only their own page active, so any new page object
	/// has to be added here as well.
	/// </summary>
	void hideAllPages()
	{
		menuPage.SetActive (false);
		carselectionPage.SetActive (false);
		levelSelectionPage.SetActive (false);
		rateUsPage.SetActive (false);
		storePanel.SetActive (false);
		quitPage.SetActive (false);
		settingPanel.SetActive (false);

	}
	public void SettingClose()
	{
		showMenu ();
	}
	public void storeClose()
	{
		// Returns to whichever page Gostore recorded in isMenu.
		if (isMenu) {
			showMenu ();	
		} else {
			showCarsection ();
		}
	}
	public void PlayBtn()
	{
		print ("play");
		// Opens car selection without hideAllPages; SendMessage calls ShowCarSel on the components
		// of the car selection page object.
		MenuCar.SetActive (false);
		menuPage.SetActive (false);
		carselectionPage.SetActive (true);
		carselectionPage.SendMessage ("ShowCarSel");
	}
	public void Gosettings()
	{
		print ("Settings");
		hideAllPages ();
		settingPanel.SetActive (true);
	}
	public void Gostore()
	{
		print ("store");
		// Remembers the page the store was opened from before hideAllPages clears it.
		if (menuPage.activeInHierarchy) {
			isMenu = true;
		} else {
			isMenu = false;

		}
		hideAllPages ();
		storePanel.SetActive (true);
	}
	public void GoMoreGames()
	{
		print ("moregames");
		// Uses AdManager.instance without the null check that Start performs, so an AdManager must
		// exist here.
		AdManager.instance.ShowMoreGames ();

	}
	public void GoAch()
	{
		print ("Ach");
		AdManager.instance.ShowAchievements ();

	}
	public void GoLeaderBoard()
	{
		print ("leaderB");
		AdManager.instance.ShowLeaderBoards ();


	}
	public void rateUs()
	{
		print ("rateUs");
		// Swaps the main page for the rate-us page; rateUsNo swaps them back.
		menuPage.SetActive (false);
		rateUsPage.SetActive (true);

	}
	public void rateUsYes()
	{
		print ("rateUs");

	}
	public void rateUsNo()
	{
		print ("rateUs");
		menuPage.SetActive (true);
		rateUsPage.SetActive (false);

	}
	public void Subscribe()
	{
		print ("Subscribe");
	}
	public void fbLike()
	{
		print ("fbLike");
	}
	public void follow()
	{
		print ("follow");

	}
	public void UnlockCars()
	{
		print ("UnlockCars");
	}
	public void buy1()
	{
		print ("buy1");
	}
	public void buy2()
	{
		print ("buy2");
	}
	public void buy3 ()
	{
		print ("buy3");
	}
	public void buy4()
	{
		print ("buy4");
	}
	public void buy5()
	{
		print ("buy5");
	}
	public void buy6()
	{
		print ("buy6");
	}
	public void buy7()
	{
		print ("unlocklevel");
	}
	public void buy8()
	{
		print ("unlockvehicle");
	}
	public void WatchVideo()
	{
	}
	public void ExitYes()
	{
		print ("Yes");
		Application.Quit ();

	}
	public void ExitNo()
	{
		print ("No");
		// Hides only the quit page and leaves the page beneath it as it was.
		quitPage.SetActive (false);

	}
		
		
}
