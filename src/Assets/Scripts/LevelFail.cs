/*
 * Shows the failure screen. Start resets timeScale to 1, reports the page to AdManager and
 * switches music. Retry goes through the loading scene back to the current theme, and other
 * buttons load the menu or swap the rate-us page. Several handlers only print.
 */
using UnityEngine;

public class LevelFail : MonoBehaviour {


	public GameObject LFpage;
	public GameObject RateUsPage;
	// Use this for initialization
	void Start () {
        // Gameplay may arrive here with time frozen, so normal speed is restored first.
        Time.timeScale = 1;
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LF, PlayerPrefs.GetInt("selectedLevel"), 0);
        }
        SoundManager.instance.ChangeBGMusic(3, false);
    }

	void callAdd(){

        
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Gohome(){
        print("Home");
        Application.LoadLevel ("Menu");
		
	}
	public void Retry(){
        print("retry");
        // The loading scene reads LevelToGo to know which theme scene to open next.
        Loading.LevelToGo = "Theme" + PlayerPrefs.GetInt ("selectedTheme");
        Application.LoadLevel ("Loading");
		
	}
	public void Moregames(){
        print("Moregames");
        AdManager.instance.ShowMoreGames ();

        
    }
	public void Watch(){
        print("Watch");

	}
    public void unlockLevels()
    {
        print("levels");
    }

    
    public void rateUs()
	{
        print("rateUs");
        LFpage.SetActive (false);
		RateUsPage.SetActive (true);
		
	}
	public void rateUsNo()
	{
        print("rateUsNO");
        LFpage.SetActive (true);
		RateUsPage.SetActive (false);
		
	}
	public void rateUsYes()
	{
        print("rateUsYes");
        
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
