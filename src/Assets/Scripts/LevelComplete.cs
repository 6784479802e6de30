/*
 * Shows the result screen after a won level. Start reports the page to AdManager, switches music
 * and shows the level as a count out of 25. It then adds the coins GameManager stored under
 * "coins" to "totalcoins", and unlocks the next level when the won level was the highest unlocked.
 * Navigation buttons set "GoTOMenu" before loading the menu scene, and the rate-us buttons swap
 * between the result page and the rate page. Several handlers only print.
 */
using UnityEngine;
using UnityEngine.UI;



public class LevelComplete : MonoBehaviour {


    public Text CoinsText;
    public Text TotalCoinsText;
    public Text LevelNum;
    public Text missionCount;
    public Text coinsBalance;
    public GameObject LCPage;
    public GameObject rateUspage;


	// Use this for initialization
	void Start () {

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LC, PlayerPrefs.GetInt("selectedLevel"), 0);
        }
        SoundManager.instance.ChangeBGMusic(2, false);


        missionCount.text = PlayerPrefs.GetInt("selectedLevel") + "/25";
        LevelNum.text = "LEVEL " + PlayerPrefs.GetInt("selectedLevel");
		CoinsText.text = PlayerPrefs.GetInt ("coins").ToString();
        // Runs on every visit. For example, totalcoins 1000 plus coins 550 becomes 1550.
        PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + PlayerPrefs.GetInt ("coins"));
		TotalCoinsText.text = PlayerPrefs.GetInt ("totalcoins").ToString();
        coinsBalance.text = PlayerPrefs.GetInt("totalcoins").ToString();
        // Only winning the highest unlocked level raises the unlock count, so replays leave it
        // unchanged.
        if (PlayerPrefs.GetInt("selectedLevel")==PlayerPrefs.GetInt("LevelsUnlocked"))
        {
            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked")+1);
        }
        if (AdManager.instance)
        {
            // A second report, now passing the updated coin total.
            AdManager.instance.RunActions(AdManager.PageType.LC, PlayerPrefs.GetInt("selectedLevel"), PlayerPrefs.GetInt("totalcoins"));
        }

    }
    void LcAdd()
    {
        
        
    }

    // Update is called once per frame
    void Update (){

	}


	public void Gohome(){
        print("Gohome");
        PlayerPrefs.SetString("GoTOMenu", "Menu");
        Application.LoadLevel("Menu");
        
    }

	public void GoNext(){
        print("Gonext");
        // "carselection" makes the menu open on car selection instead of the main page.
        PlayerPrefs.SetString("GoTOMenu", "carselection");
        Application.LoadLevel ("Menu");
        
    }


	public void share(){
        print("Share");
    }


        public void unlockcars()
    {
        print("cars");
    }

    public void WatchVideo()
    {
        
    }

	public void GoMoregames(){
        print("GoMG");
        AdManager.instance.ShowMoreGames ();

	}

	public void WatchForDouble(){
        print("WatchForDouble");
	}
	public void Watch50C(){
        print("Watch50C");
	}
	/// <summary>
	/// Swaps the result page for the rate-us page; rateUsNO reverses it.
	/// </summary>
	public void rateUs(){
        print("rateUs");
        LCPage.SetActive (false);
		rateUspage.SetActive (true);

	}
	public void rateUsYes()
    {
        print("rateUsyes");
    }
	public void rateUsNO(){
        print("rateUsNO");
        LCPage.SetActive (true);
		rateUspage.SetActive (false);

	}
    public void Subscribe()
    {
        print("Subscribe");
    }
    public void fbLike()
    {
        print("fbLike");
    }
    public void follow()
    {
        print("follow");
    }
    public void Garage()
    {
        print("Garage");
    }
    public void Levels()
    {
        print("Levels");
    }
}
