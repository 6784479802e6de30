/*
 * Runs one gameplay scene. Awake reads PlayerPrefs to activate the chosen level object and car,
 * and takes the target count, power-up count and timer from a per-level table. It then freezes
 * time behind the target panel until the player closes it. Each frame, Update toggles pause on
 * Escape and advances MyTime while runTimer is set. It compares TargetCompleted, which enemies
 * increment, with levelTarget, and in timer mode derives the countdown and decides failure or
 * completion at zero. Failure freezes time behind the video panel, which leads either to
 * ContinueAfterVideo or to the LevelFail scene. Completion switches to the orbit camera, shows the
 * party object after 2 s and loads LevelComplete after 5 s. The static instance, popUpEnabled and
 * the level flags are read by enemies such as EnemyZombie.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so other scripts can reach it from their own Start.
    /// </summary>
    public static GameManager instance = null;
    public static bool ShowAddType;
    public GameObject cam1;
    public GameObject cam2;
    public GameObject orbitCam;
    public GameObject timerPZCam;
    public GameObject BlasterPZCam;
    public GameObject DiffusePZCam;

    public GameObject PlayerHealthBar;
    /// <summary>
    /// Remaining seconds, written only by displayTime, and therefore updated only in timer mode.
    /// </summary>
    public float revtime;
    public float displaySeconds;
    public float displayMinutes;
	public float MyTime;
    /// <summary>
    /// The 90 is kept by levels whose table entry sets no time. ContinueAfterVideo adds 50 to it.
    /// </summary>
    public float time_to_complete = 90;
    public bool isTimerMode;
    public bool islevelFail;
    public bool islevelCompleted;
    public bool isPowerEnable;
    /// <summary>
    /// Decides whether a zombie kill pays 500 or 50 coins.
    /// </summary>
    public bool levelAlreadyPlayed;
    /// <summary>
    /// In this mode InstantiateZombie is active, and running out of time counts as completion
    /// instead of failure.
    /// </summary>
    public bool isTragetFreeMode;

    public Text timertext;
	public Text CoinsText;
    public Text targetText;

    public int levelNum;
    public int levelTarget;
    public int TargetCompleted;
    public int Coins;
    public int LPowerUpCount;


    public GameObject[] levels;
    public GameObject[] cars;


	public GameObject LCparty;
	public GameObject targetPanel;

	public GameObject VideoPanel;
    public GameObject carUpgradeFilling;
	public GameObject PausePanel;
    public GameObject timerBG;
    public GameObject ingameHud;

    public Text TargetCountText;
    public Text TargetPZCountText;
    public Text TargetTimeValue;
    public Text HealthReducingText;
    public Text PowerUPCountText;

    public GameObject HelpPopupPage;
    public GameObject AccelHelp;
    public GameObject breakHelp;
    public GameObject leftHelp;
    public GameObject rightHelp;
    public GameObject playerHealthHelp;
    public GameObject targetPPHelp;
    public GameObject coinspopupHelp;
    public GameObject CamPopupHelp;
    public GameObject blasterHelp;
    public GameObject diffuseHelp;
    public GameObject TImerPHelp;
    public GameObject powerboosterPHelp;
    public GameObject InstantiateZombie;



    public bool runTimer;

    /// <summary>
    /// While true, EnemyZombie deals no damage to the player.
    /// </summary>
    public bool popUpEnabled;

    public GameObject[] FirstLevelEnemies;

    // Use this for initialization
    void Start () {
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, PlayerPrefs.GetInt("selectedLevel"), 0);
        }
		cam2.SetActive (false);
		cam1.SetActive (true);
		
		// The inspector reference is replaced by a scene lookup by name.
		orbitCam = GameObject.Find ("OrbitCam");

        
    }
	
	void Awake()
	{
        instance = this;
		LCparty.SetActive (false);
		PausePanel.SetActive (false);
        hideAllLevels();

        hideAllCars();

        // Levels below 5 start with all three power-up preview cameras off.
        if (PlayerPrefs.GetInt("selectedLevel") < 5)
        {
            timerPZCam.SetActive(false);
            BlasterPZCam.SetActive(false);
            DiffusePZCam.SetActive(false);
        }





        if (SoundManager.instance)
        {
            SoundManager.instance.ChangeBGMusic(1, true);
        }

        // Level objects repeat every five levels: level 7 gives (7-1)%5 = 1. The levels array
        // needs at least five entries, and selectedLevel must be 1 or more, because the C#
        // remainder of -1 stays -1.
        levels[(PlayerPrefs.GetInt("selectedLevel") - 1) % 5].gameObject.SetActive(true);
        // Car numbers are 1-based, so car 1 uses cars[0].
        cars[(PlayerPrefs.GetInt("SelectedCar") - 1)].gameObject.SetActive(true);

        
        // A level below the highest unlocked one counts as already played.
        if (PlayerPrefs.GetInt("selectedLevel") < PlayerPrefs.GetInt("LevelsUnlocked"))
        {
            levelAlreadyPlayed = true;
        }
        else
        {
            levelAlreadyPlayed = false;
        }



        // Cases that leave LPowerUpCount or time_to_complete unset keep the values already in
        // those fields. Level 20, and any number outside 1 to 19, falls to the last branch.
        switch (PlayerPrefs.GetInt("selectedLevel"))
        {
            case 1:
                levelTarget = 1;
                LPowerUpCount = 0;
                isTimerMode = false;
                break;
            case 2:
                levelTarget = 2;
                LPowerUpCount = 1;
                isTimerMode = true;
                time_to_complete = 50;
                break;
            case 3:
                levelTarget = 4;
                isTimerMode = false;
                break;
            case 4:
                levelTarget = 4;
                LPowerUpCount = 1;
                isTimerMode = false;
                break;
            case 5:
                levelTarget = 5;
                LPowerUpCount = 1;
                isTimerMode = true;
                time_to_complete = 400;
                break;
            case 6:
                levelTarget = 7;
                LPowerUpCount = 1;
                isTimerMode = false;
                break;
            case 7:
                levelTarget = 6;
                LPowerUpCount = 2;
                isTimerMode = false;
                break;
            case 8:
                isTragetFreeMode = true;
                levelTarget = 15;
                isTimerMode = true;
                time_to_complete = 400;
                break;
            case 9:
                levelTarget = 7;
                LPowerUpCount = 3;
                isTimerMode = false;
                break;
            case 10:
                levelTarget = 6;
                LPowerUpCount = 2;
                isTimerMode = true;
                time_to_complete = 350;
                break;
            case 11:
                levelTarget = 9;
                isTimerMode = false;
                break;
            case 12:
                levelTarget = 9;
                isTimerMode = false;
                break;
            case 13:
                isTragetFreeMode = true;
                levelTarget = 10;
                isTimerMode = false;
                break;
            case 14:
                levelTarget = 10;
                isTimerMode = false;
                break;
            case 15:
                levelTarget = 8;
                isTimerMode = true;
                time_to_complete = 420;
                break;
            case 16:
                levelTarget = 11;
                isTimerMode = true;
                time_to_complete = 320;
                break;
            case 17:
                levelTarget = 8;
                isTimerMode = false;
                break;
            case 18:
                isTragetFreeMode = true;
                levelTarget = 11;
                isTimerMode = true;
                time_to_complete = 300;
                break;
            case 19:
                levelTarget = 11;
                isTimerMode = true;
                time_to_complete = 300;
                break;
            case 20:
            default:
                isTragetFreeMode = true;
                levelTarget = 11;
                isTimerMode = true;
                time_to_complete = 300;
                break;
        }


        if (isTragetFreeMode)
        {
            InstantiateZombie.SetActive(true);
        }
        else
        {
            InstantiateZombie.SetActive(false);
        }

        // The prefix is a colon and two tabs before the value.
        TargetCountText.text = ":\t\t" + levelTarget.ToString();
        PowerUPCountText.text = ":\t\t" + LPowerUpCount.ToString();
        if (isTimerMode)
        {
            TargetTimeValue.text = ":\t\t" + time_to_complete.ToString();
            timertext.gameObject.SetActive(true);
            timerBG.SetActive(true);

        }
        else
        {
            TargetTimeValue.text = ":\t\tUNLIMITED";
            timerBG.SetActive(false);
            timertext.gameObject.SetActive(false);
        }
        // The scene starts with time frozen and the timer stopped until CloseTargetPanel.
        showTarget();
        VideoPanel.SetActive (false);

        // The "firstTime" flag is set before the tutorial runs, so the level 1 tutorial plays only
        // once.
        if (PlayerPrefs.GetInt("firstTime") == 0 && (PlayerPrefs.GetInt("selectedLevel") == 1))
        {
            PlayerPrefs.SetInt("firstTime", 1);
            StartCoroutine(ShowIntroObjects());
        }
        if (PlayerPrefs.GetInt("selectedLevel") == 2)
        {
            StartCoroutine(ShowIntroTimerPowerUP());
        }

        if (PlayerPrefs.GetInt("selectedLevel") == 4)
        {
            StartCoroutine(ShowIntroPowerUP());
        }

        // The booster help shows once, the first time a game is played with part 2 selected.
        if (PlayerPrefs.GetInt("selectedPart") == 2 && PlayerPrefs.GetInt("firstTimeUpCar") == 0)
        {
            PlayerPrefs.SetInt("firstTimeUpCar", 1);
            StartCoroutine(ShowIntroboosterPowerUP());
        }



    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so these delays begin only after the target panel
    /// restores timeScale. popUpEnabled stays true until closePopUp clears it.
    /// </summary>
    IEnumerator ShowIntroTimerPowerUP()
    {
        popUpEnabled = true;
        yield return new WaitForSeconds(3);
        timerPZCam.SetActive(true);
        yield return new WaitForSeconds(4);
        hideHud();
        HelpPopupPage.SetActive(true);

        TImerPHelp.SetActive(true);
    }

    /// <summary>
    /// Unlike the other intros, this one clears popUpEnabled itself after 3 seconds.
    /// </summary>
    IEnumerator ShowIntroboosterPowerUP()
    {
        
        print("callinvoke");
        popUpEnabled = true;
        yield return new WaitForSeconds(3);
        HelpPopupPage.SetActive(true);

        powerboosterPHelp.SetActive(true);
        yield return new WaitForSeconds(3);
        popUpEnabled = false;
        HelpPopupPage.SetActive(false);

        powerboosterPHelp.SetActive(false);
    }

    /// <summary>
    /// Ends with the diffuse preview and help still shown, relying on closePopUp to dismiss them.
    /// </summary>
    IEnumerator ShowIntroPowerUP()
    {
        popUpEnabled = true;

        
        yield return new WaitForSeconds(3);
        
        
        BlasterPZCam.SetActive(true);
        yield return new WaitForSeconds(4);
        HelpPopupPage.SetActive(true);
        
        blasterHelp.SetActive(true);
        yield return new WaitForSeconds(3);

        BlasterPZCam.SetActive(false);
        DiffusePZCam.SetActive(true);
        blasterHelp.SetActive(false);
        yield return new WaitForSeconds(.5f);
        diffuseHelp.SetActive(true);

    }

    /// <summary>
    /// Level 1 enemies are hidden for the whole tutorial, about 23 scaled seconds (5 + 9 × 2), and
    /// then shown again.
    /// </summary>
    IEnumerator ShowIntroObjects()
    {

        if (FirstLevelEnemies.Length>0) {
            for (int i = 0; i < FirstLevelEnemies.Length; i++)
            {
                FirstLevelEnemies[i].gameObject.SetActive(false);
                
            }
        

        }
        popUpEnabled = true;
        yield return new WaitForSeconds(5);
        print("wrkng");
        HelpPopupPage.SetActive(true);
        AccelHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        AccelHelp.SetActive(false);
        breakHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        breakHelp.SetActive(false);
        leftHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        leftHelp.SetActive(false);
        rightHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        HelpPopupPage.SetActive(false);
        yield return new WaitForSeconds(2);
        HelpPopupPage.SetActive(true);
        rightHelp.SetActive(false);
        targetPPHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        targetPPHelp.SetActive(false);
        playerHealthHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        playerHealthHelp.SetActive(false);
        coinspopupHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        coinspopupHelp.SetActive(false);
        CamPopupHelp.SetActive(true);
        yield return new WaitForSeconds(2);
        HelpPopupPage.SetActive(false);
        popUpEnabled = false;
        if (FirstLevelEnemies.Length > 0)
        {
            for (int i = 0; i < FirstLevelEnemies.Length; i++)
            {
                FirstLevelEnemies[i].gameObject.SetActive(true);

            }


        }

    }

	/// <summary>
	/// A kinematic rigidbody stops the car responding to physics. Only the orbit camera stays on,
	/// and it receives "LCAnim".
	/// </summary>
	void LCCam(){
		RCC_CarControllerV3.instance.rigid.isKinematic = true;
		cam1.SetActive (false);
		cam2.SetActive (false);
		orbitCam.SetActive (true);
		orbitCam.SendMessage ("LCAnim");

	}
	// Update is called once per frame
	void Update () {
        


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!PausePanel.activeInHierarchy)
            {
                PausePage();
            }
            else
            {
                ResumePage();
            }
        }


        targetText.text = TargetCompleted + "/" + levelTarget;

		// Time.deltaTime is 0 while timeScale is 0, so pauses and panels do not consume level
		// time.
		if (!islevelFail && (revtime >= 0.00f) && runTimer) {

			MyTime += Time.deltaTime;
		}


		//completed

		if (levelTarget <= TargetCompleted) {
			// Completion is checked every frame, and it wins over the timer and failure branches
			// below because islevelCompleted is set.
			LCCam ();
			print ("levelCompleted");
			islevelCompleted = true;
			Invoke ("LevelCompletedParty", 2.00f);
			Invoke ("LevelCompleted", 5.00f);
		}

		//fail

		if (islevelFail && !islevelCompleted) {
			// Runs each frame while failed, keeping the video panel up and time frozen.
			ShowWatchVideo ();
		}

		//time
		if (isTimerMode) {
			displayTime ();
			// At zero, target-free levels complete and all other levels fail.
			if (revtime <= 0) {

                if (!isTragetFreeMode)
                {
                    print("levelfail");
                    islevelFail = true;
                }
                else
                {
                    islevelCompleted = true;
                    LCCam();
                    Invoke("LevelCompletedParty", 2.00f);
                    Invoke("LevelCompleted", 5.00f);
                }

			}
			// The timer text turns red in the last 10 seconds.
			if (revtime <= 10) {
				timertext.color = Color.red;
            }
        }

		//coins
		CoinsText.text = Coins.ToString();
    }

	void ShowWatchVideo(){
		VideoPanel.SetActive (true);
        hideHud();
		Time.timeScale = 0;
	}
	void HideWatchVideo(){
		Time.timeScale = 1;
        ShowHud();
        VideoPanel.SetActive (false);

	}
    /// <summary>
    /// Toggles between 1 and 2 and keeps exactly one of cam1 and cam2 active.
    /// </summary>
    public int CamIndex = 1;
    public void switchCam()
    {
        if (CamIndex == 1)
        {
            CamIndex = 2;
            cam2.SetActive(true);
            cam1.SetActive(false);
        }
        else
        {
            CamIndex = 1;
            cam1.SetActive(true);
            cam2.SetActive(false);
        }
    }

	public void CloseWatchVideo () {
		Time.timeScale = 1;
		LevelFail ();
		
	}
	/// <summary>
	/// MyTime is not reset, so the 50 added seconds become the new remaining time. For example, 90
	/// allowed and 90 used leaves 50.
	/// </summary>
	public void ContinueAfterVideo(){
		Time.timeScale = 1;
		islevelFail = false;
		VideoPanel.SetActive (false);
        ShowHud();
        PlayerController.instance.health = PlayerController.instance.maxhealth; 
		if (isTimerMode) {
			time_to_complete = time_to_complete + 50;
		}
	}

    private void hideHud()
    {
        print("hideHud");
        ingameHud.SetActive(false);
    }
    private void ShowHud()
    {
        print("showHud");
        ingameHud.SetActive(true);
    }
	/// <summary>
	/// Hides the HUD and stops both the level timer and game time.
	/// </summary>
	void showTarget () {
        hideHud();
        targetPanel.SetActive (true);
        runTimer = false;
		Time.timeScale = 0;
	}
	public void CloseTargetPanel()
	{
		Time.timeScale = 1;
		targetPanel.SetActive (false);
        ShowHud();
        runTimer = true;
    }
	/// <summary>
	/// Dismisses any intro popup and all preview cameras, and re-enables zombie damage.
	/// </summary>
	public void closePopUp(GameObject popUp)
    {
        popUpEnabled = false;
        timerPZCam.SetActive(false);
        BlasterPZCam.SetActive(false);
        DiffusePZCam.SetActive(false);
        popUp.SetActive(false);
        HelpPopupPage.SetActive(false);
        ShowHud();
    }

	void LevelCompletedParty () {
		LCparty.SetActive (true);
	}

	/// <summary>
	/// The run's coins are saved under "coins", which LevelComplete adds to "totalcoins".
	/// </summary>
	void LevelCompleted () {
		PlayerPrefs.SetInt ("coins", Coins);
        Application.LoadLevel("LevelComplete");
        
    }

	void LevelFail () {
        Application.LoadLevel ("LevelFail");
        
    }

    void hideAllLevels()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].gameObject.SetActive(false);
        }
    }

    void hideAllCars()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Rounds before splitting into minutes and seconds. For example, revtime 75.4 rounds to 75 and
    /// shows "01:15". Because the C# remainder keeps the sign, negatives are made positive: -3.6
    /// rounds to -4 and shows "00:04".
    /// </summary>
    void displayTime()
    {
        revtime = time_to_complete - MyTime;
        displaySeconds = Mathf.RoundToInt(revtime) % 60;
        displayMinutes = (Mathf.RoundToInt(revtime) / 60);
        if (displaySeconds < 0)
        {
            displaySeconds *= -1;
        }

        if (displayMinutes < 0)
        {
            displayMinutes *= -1;
        }

        timertext.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
    }


    /// <summary>
    /// Power is enabled only when the filling value is exactly 1.
    /// </summary>
    public void CarPowerEnable()
    {
        if (fillingscript.instance.value==1)
        {
            isPowerEnable = true;
        }
    }

	public void PausePage()
	{
		PausePanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void Replay()
	{
		Time.timeScale = 1;
		PausePanel.SetActive (false);
        // Reloads the current theme scene chosen by "selectedTheme".
        Application.LoadLevel("Theme" + PlayerPrefs.GetInt("selectedTheme"));
		
	}

	public void ResumePage()
	{
		Time.timeScale = 1;
		PausePanel.SetActive (false);
	}


	public void HomePage()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("Menu");
        // "GoTOMenu" tells the menu scene which page to open.
        PlayerPrefs.SetString("GoTOMenu", "Menu");
    }



}
