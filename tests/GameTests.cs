/*
 * Plays the game end to end through a scripted player. Each test sends command lines to
 * Player.Run, then checks scene objects, preferences, static instances and the captured console
 * output. The constructor captures console output and resets the game before every test. Parallel
 * test runs are turned off for the whole assembly because all tests share the same static
 * instances, preferences and console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays through the player's scenes from a fresh start: saved preferences cleared, Menu loaded.
public class GameTests
{
	/// <summary>
	/// Collects everything written to the console during one test. xUnit builds a new GameTests for
	/// each test, so a test searches only its own output for messages such as locked2 or the
	/// AdManager calls.
	/// </summary>
	StringWriter log = new StringWriter ();

	public GameTests ()
	{
		// Output is redirected before Start, so messages printed while the Menu first loads are
		// captured too.
		Console.SetOut (log);
		Start ();
	}

	// A fresh start with the first level's intro already seen.
	static void Start ()
	{
		// Tests call Start again partway through to begin another scenario from scratch. Tests
		// that need the intro pop-ups set firstTime back to 0 with a pref line before they pick a
		// level.
		Player.Start ();
		PlayerPrefs.SetInt ("firstTime", 1);
	}

	/// <summary>
	/// Each line is one step, run in order: click (object, method and optional argument), drive
	/// (two numbers), wait (seconds), pref (key and value) or key (a key press).
	/// </summary>
	static void Run (params string[] lines)
	{
		foreach (var line in lines)
			Player.Run (line);
	}

	static GameObject Find (string name) { return GameObject.Find (name); }

	static string TextOf (string name) { return Find (name).GetComponent<Text> ().text; }

	static bool Shown (string name) { return Find (name) != null; }

	/// <summary>
	/// Tests read the music from Sources[0]. SoundManager survives scene loads, so this one source
	/// reports each scene's clip in turn.
	/// </summary>
	static AudioSource Music { get { return SoundManager.instance.Sources [0]; } }

	// Picks a level from the menu; the target panel is still up.
	static GameManager Level (int level, int unlocked = 0, int car = 1)
	{
		// LevelsUnlocked is raised to at least the level, so SelectLevel does not refuse it. A
		// higher unlocked value makes the level count as already played; for example, Level(3, 4)
		// unlocks 4, and level 3 then pays replay coins. The final short wait lets Loading switch
		// to the theme scene.
		Run ("pref LevelsUnlocked " + Math.Max (level, unlocked), "click Menu PlayBtn",
			"click carselectionPage SelectCar " + car, "click Menu showLevelsection", "click levelSelectionPage SelectLevel " + level, "wait 0.1");
		// This instance belongs to the theme scene that was just loaded, so callers can read its
		// coins, timer and flags.
		return GameManager.instance;
	}

	static T Zombie<T> (Vector3 near) where T : Enemy
	{
		// Picks the active enemy of kind T nearest the given point, so a test can reach the zombie
		// it just drove at. First throws if no enemy of that kind is active.
		return Engine.Active.Select (o => o.GetComponent<T> ()).Where (z => z != null).OrderBy (z => Vector3.Distance (z.transform.position, near)).First ();
	}

	// Drives into the path zombie ahead until it dies; with car 1 it takes two hits, three seconds apart.
	static void KillPathZombie (int hits)
	{
		// Each hit drives forward for 1.5 s to reach the zombie ahead, backs away for 1.5 s, then
		// stops and waits.
		for (int i = 0; i < hits; i++)
			Run ("drive 0 20", "wait 1.5", "drive 0 -20", "wait 1.5", "drive 0 0", "wait 3");
	}

	[Fact]
	public void MenuStartsWithFirstValuesAndMusic ()
	{
		// A fresh start stores car 1 and one unlocked level, so the showroom shows Car1 and the
		// level counter reads 1 of 25.
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedCar"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelsUnlocked"));
		Assert.True (Shown ("Car1"));
		Assert.False (Shown ("Car2"));
		Assert.Equal ("MenuMusic", Music.clip.name);
		Assert.True (Music.loop && Music.isPlaying);
		Assert.Equal ("1/ 25", TextOf ("levelNum"));
		Assert.Equal ("0", TextOf ("Totalcoins"));
		Assert.True (Shown ("menuPage"));
		Assert.False (Shown ("carselectionPage"));
	}

	[Fact]
	public void MenuPagesOpenAndClose ()
	{
		// PlayBtn hides the showroom car, opens car selection and logs the current pick.
		Run ("click Menu PlayBtn");
		Assert.False (Shown ("MenuCar"));
		Assert.True (Shown ("carselectionPage"));
		Assert.Contains ("SelectedCar1", log.ToString ());
		// Back and store-close both return to the page that was open before: car selection here,
		// the main page further down.
		Run ("click Menu showLevelsection", "click Menu BackBtn");
		Assert.True (Shown ("carselectionPage"));
		Run ("click Menu Gostore", "click Menu storeClose");
		Assert.True (Shown ("carselectionPage"));
		Run ("click Menu BackBtn");
		Assert.True (Shown ("menuPage") && Shown ("Car1"));
		Run ("click Menu Gostore", "click Menu storeClose");
		Assert.True (Shown ("menuPage"));
		Run ("click Menu Gosettings");
		Assert.True (Shown ("settingPanel") && !Shown ("menuPage"));
		Run ("click Menu SettingClose", "click Menu Gosettings", "click Menu BackBtn");
		Assert.True (Shown ("menuPage") && !Shown ("settingPanel"));
		Run ("click Menu rateUs");
		Assert.True (Shown ("rateUsPage") && !Shown ("menuPage"));
		Run ("click Menu rateUsNo");
		Assert.True (Shown ("menuPage") && !Shown ("rateUsPage"));
		// The quit page is opened directly. ExitNo then hides it, and ExitYes sets Engine.quit.
		Find ("Menu").GetComponent<Menu> ().quitPage.SetActive (true);
		Run ("click Menu ExitNo");
		Assert.False (Shown ("quitPage"));
		Run ("click Menu ExitYes");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void CarAndLevelPickStartTheLevelAndCompletingItUnlocksTheNext ()
	{
		Run ("click Menu PlayBtn", "click carselectionPage SelectCar 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedCar"));
		Assert.True (Shown ("Car2") && !Shown ("Car1"));
		// Only level 1 is unlocked, so level 2 is refused with a locked2 message and the scene
		// stays Menu.
		Run ("click Menu showLevelsection", "click levelSelectionPage SelectLevel 2");
		Assert.Contains ("locked2", log.ToString ());
		Assert.Equal ("Menu", Engine.scene);
		Run ("click levelSelectionPage SelectLevel 1");
		Assert.Equal ("Loading", Engine.scene);
		Run ("wait 0.1");
		Assert.Equal ("Theme1", Engine.scene);
		Assert.True (Shown ("Level1") && Shown ("PlayerCar2"));
		Run ("click GameManager CloseTargetPanel");
		// With car 2, a single hit meets level 1's target. After the finish sequence, Gohome
		// returns to Menu, where the counter now shows level 2.
		KillPathZombie (1);
		Run ("wait 5", "click LevelComplete Gohome", "wait 0.1");
		Assert.Equal ("2/ 25", TextOf ("levelNum"));
		Run ("click Menu PlayBtn", "click Menu showLevelsection", "click levelSelectionPage SelectLevel 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedLevel"));
		Assert.Equal ("Loading", Engine.scene);
	}

	[Fact]
	public void MoreGamesAchievementsAndLeaderboardsGoToAdManager ()
	{
		Run ("click Menu GoMoreGames", "click Menu GoAch", "click Menu GoLeaderBoard");
		Assert.Contains ("AdManager ShowMoreGames", log.ToString ());
		Assert.Contains ("AdManager ShowAchievements", log.ToString ());
		Assert.Contains ("AdManager ShowLeaderBoards", log.ToString ());
	}

	[Fact]
	public void ShowroomCarAndCameraTurn ()
	{
		// After 0.9 s the showroom car still faces along x, while the menu camera has turned
		// between 5 and 6 degrees.
		Run ("wait 0.9");
		Assert.Equal (1, Find ("MenuCar").transform.forward.x, 1);
		Assert.InRange (Find ("MenuCamera").transform.forward.x, Math.Sin (5 * Math.PI / 180), Math.Sin (6 * Math.PI / 180));
	}

	[Fact]
	public void LoadingLoadsItsLevel ()
	{
		// Setting LevelToGo before loading Loading sends it to any named scene, not only themes. A
		// 0.05 s wait is enough for the switch.
		Loading.LevelToGo = "LevelFail";
		Application.LoadLevel ("Loading");
		Run ("wait 0.05");
		Assert.Equal ("LevelFail", Engine.scene);
	}

	[Fact]
	public void LevelSetUpFromTheSelectedLevel ()
	{
		// Level 7 with 8 unlocked gives theme (7-1)/5+1 = 2 and car 3, and the level counts as
		// already played.
		var game = Level (7, 8, 3);
		Assert.Equal ("Theme2", Engine.scene);
		Assert.True (Shown ("Level2") && !Shown ("Level1") && Shown ("PlayerCar3") && !Shown ("PlayerCar1"));
		// Level 7 has 6 targets, 2 power-ups and no time limit, so the timer background stays
		// hidden.
		Assert.Equal (":\t\t6", TextOf ("TargetCountText"));
		Assert.Equal (":\t\t2", TextOf ("PowerUPCountText"));
		Assert.Equal (":\t\tUNLIMITED", TextOf ("TargetTimeValue"));
		Assert.False (Shown ("timerBG"));
		Assert.Equal ("GameMusic", Music.clip.name);
		Assert.True (game.levelAlreadyPlayed);
		Assert.True (Shown ("targetPanel") && !Shown ("ingameHud"));
		// The target panel pauses the game until it is closed: timeScale is 0 while it is up and 1
		// afterwards.
		Run ("wait 1");
		Assert.Equal (0, Time.timeScale);
		Run ("click GameManager CloseTargetPanel");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Shown ("ingameHud") && !Shown ("targetPanel"));
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndFailsAtZero ()
	{
		Level (2);
		Run ("wait 3");
		// Level 2 has a 50 s limit. The timer holds at 00:50 through the 3 s the target panel is
		// up, because time is stopped.
		Assert.Equal ("00:50", TextOf ("timertext"));
		Run ("click GameManager CloseTargetPanel", "click GameManager closePopUp TImerPHelp", "drive 2 -2", "wait 1");
		Assert.Equal ("00:49", TextOf ("timertext"));
		// With about 11 s left the text is still white. Two seconds later it is red, and at zero
		// the video panel appears and time stops.
		Run ("wait 38");
		Assert.Equal (Color.white, Find ("timertext").GetComponent<Text> ().color);
		Run ("wait 2");
		Assert.Equal (Color.red, Find ("timertext").GetComponent<Text> ().color);
		Run ("wait 9");
		Assert.True (Shown ("VideoPanel"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TargetFreeLevelCompletesWhenTimeRunsOut ()
	{
		Level (18);
		// Level 18 ends on time rather than on targets: it is not complete at 299 s, and
		// LevelComplete has loaded by 306 s.
		Run ("click GameManager CloseTargetPanel", "drive 2 -2", "wait 299");
		Assert.False (GameManager.instance.islevelCompleted);
		Run ("wait 7");
		Assert.Equal ("LevelComplete", Engine.scene);
	}

	[Fact]
	public void HittingAPathZombieHurtsItUntilItDies ()
	{
		var game = Level (3);
		Run ("click GameManager CloseTargetPanel", "drive 0 20", "wait 1.5");
		// The path zombie starts with 2 health. One full-speed hit leaves it at 1 and halves its
		// health bar.
		var zombie = Zombie<ZombieMovement> (new Vector3 (0, 0, 30));
		Assert.Equal (1, zombie.healthValue);
		Assert.Equal (0.5f, zombie.health.transform.localScale.x);
		Run ("drive 0 -20", "wait 1.5", "drive 0 0", "wait 3");
		// After backing off it is still alive. The second forward run kills it, pays 200 coins on
		// a first play and counts 1 of level 3's 4 targets.
		Assert.False (zombie.isdead);
		Run ("drive 0 20", "wait 1.5");
		Assert.True (zombie.isdead);
		Assert.Equal (200, game.Coins);
		Assert.Equal ("1/4", TextOf ("targetText"));
		Run ("wait 6");
		// The dead zombie is destroyed within 6 s. The bool cast uses Unity's destroyed-object
		// check.
		Assert.False ((bool)zombie);
	}

	[Fact]
	public void ReachingTheTargetHoldsTheCarCirclesItAndLoadsLevelComplete ()
	{
		Level (1, 1, 2);
		Run ("click GameManager CloseTargetPanel", "drive 0 20", "wait 1.5");
		// Car 2 finishes level 1 on its first hit. The car becomes kinematic, and the orbit camera
		// circles it at a fixed distance while looking at it.
		Assert.True (RCC_CarControllerV3.instance.rigid.isKinematic);
		var car = RCC_CarControllerV3.instance.transform.position;
		var cam = Find ("OrbitCam").transform;
		var before = cam.position;
		Run ("wait 0.5");
		Assert.NotEqual (before, cam.position);
		Assert.Equal (Vector3.Distance (before, car), Vector3.Distance (cam.position, car), 3);
		Assert.Equal (0, Vector3.Dot (cam.forward, (car - cam.position).normalized) - 1, 3);
		// The party effect starts about 2 s after the finish, and LevelComplete loads about 3 s
		// later with the 200 coins saved. Every SendMessage call must find a receiver.
		Assert.False (Shown ("LCparty"));
		Run ("wait 1.5");
		Assert.True (Shown ("LCparty"));
		Assert.DoesNotContain ("no receiver", log.ToString ());
		Run ("wait 3");
		Assert.Equal ("LevelComplete", Engine.scene);
		Assert.Equal (200, PlayerPrefs.GetInt ("coins"));
	}

	[Fact]
	public void PathZombieChasesAttacksASlowCarAndGoesBackToItsPath ()
	{
		var game = Level (3);
		Run ("click GameManager CloseTargetPanel", "drive 0 20", "wait 1", "drive 0 0", "wait 3");
		var zombie = Zombie<ZombieMovement> (new Vector3 (0, 0, 30));
		// Stopping near the path zombie makes it leave its path and attack, which costs about 5 to
		// 15 health over 5 s.
		Assert.False (zombie.isfollowpath);
		Assert.True (zombie.Attcking);
		Run ("wait 5");
		Assert.InRange (PlayerController.instance.health, 85, 95);
		// Backing away for 2 s sends the zombie back to its path, after which health stops
		// dropping.
		Run ("drive 0 -20", "wait 2", "drive 0 0", "wait 1");
		Assert.True (zombie.isfollowpath);
		Assert.False (zombie.Attcking);
		var health = PlayerController.instance.health;
		Run ("wait 3");
		Assert.Equal (health, PlayerController.instance.health);

		Start ();
		Level (3);
		// A second run from a fresh start checks that the runner zombie ends within 5 units of the
		// car after the car drives off and stops.
		Run ("click GameManager CloseTargetPanel", "drive 3 -10", "wait 2", "drive 0 0", "wait 3");
		var runner = Zombie<RunnerZombie> (new Vector3 (0, 0, -30));
		Assert.InRange (Vector3.Distance (runner.transform.position, RCC_CarControllerV3.instance.transform.position), 0, 5);
	}

	[Fact]
	public void PowerUpZombiesGiveTheirPowers ()
	{
		var game = Level (3);
		// Driving left runs through the power-up zombies about one second apart: health to 150,
		// time to 150, shield, diffuse, nitro, then the blaster zombie.
		Run ("click GameManager CloseTargetPanel", "drive -20 0", "wait 1.55");
		var player = PlayerController.instance;
		Assert.Equal (150, player.health);
		var health = Zombie<PowerUpZombie> (new Vector3 (-30, 0, 0));
		// A power-up zombie that has been hit stops moving (agent speed 0) and is destroyed a few
		// seconds later.
		Assert.Equal (0, health.GetComponent<UnityEngine.AI.NavMeshAgent> ().speed);
		Run ("wait 1");
		Assert.Equal (150, game.time_to_complete);
		Run ("wait 1");
		Assert.True (player.isShieldEnabled);
		Run ("wait 1");
		Assert.True (player.isDiffuseEnable);
		Run ("wait 1");
		Assert.Contains ("NitroPZ", log.ToString ());
		Run ("wait 1");
		var blaster = Zombie<EnemyZombie> (new Vector3 (-130, 0, 0));
		Assert.Equal (1, blaster.healthValue);
		// After the diffuse power, hitting the blaster takes it to 1 health and logs no levelfail,
		// unlike the blaster hit in DamageDependsOnSpeedZombieKindUpgradeAndPower.
		Assert.DoesNotContain ("levelfail", log.ToString ());
		Run ("wait 0.5");
		Assert.False ((bool)health);
	}

	[Fact]
	public void FailedLevelOffersTheVideoThenLoadsLevelFail ()
	{
		var game = Level (2);
		// At 51 s, level 2's 50 s limit has run out and the video panel is offered.
		Run ("click GameManager CloseTargetPanel", "click GameManager closePopUp TImerPHelp", "drive 2 -2", "wait 51");
		Assert.True (Shown ("VideoPanel"));
		// Health is lowered first, so the check below proves that ContinueGame refills it.
		PlayerController.instance.health = 10;
		Run ("click VideoPanel ContinueGame");
		Assert.False (Shown ("VideoPanel"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (100, PlayerController.instance.health);
		Assert.Equal (100, game.time_to_complete);
		// When the extra 100 s run out the panel shows again, and without a continue LevelFail
		// loads 2.5 s later.
		Run ("wait 50");
		Assert.True (Shown ("VideoPanel"));
		Run ("wait 2.5");
		Assert.Equal ("LevelFail", Engine.scene);
	}

	[Fact]
	public void UpgradedCarHasMoreHealthAndAPowerBar ()
	{
		// These two preferences mark car 1 as upgraded: the upgraded body is shown and max health
		// is 150.
		Run ("pref selectedPart 2", "pref CarupgareStatus1 1");
		Level (3);
		Assert.True (Shown ("AfterUpgrade") && !Shown ("FrontBfrUpgrade"));
		Assert.Equal (150, PlayerController.instance.maxhealth);
		Run ("click GameManager CloseTargetPanel", "drive 2 -2", "wait 5");
		Assert.True (Shown ("fillsetup"));
		// The power button does nothing before the bar fills, about 10 s into play. Once on, the
		// bar drains to 0 over about 33 s, and the power turns off about 2 s after that.
		Run ("click GameManager CarPowerEnable");
		Assert.False (GameManager.instance.isPowerEnable);
		Run ("wait 5.1", "click GameManager CarPowerEnable");
		Assert.True (GameManager.instance.isPowerEnable);
		Run ("wait 33.4");
		Assert.Equal (0, fillingscript.instance.value);
		Assert.True (GameManager.instance.isPowerEnable);
		Run ("wait 2.1");
		Assert.False (GameManager.instance.isPowerEnable);
	}

	[Fact]
	public void PauseResumeReplayHomeAndCameras ()
	{
		Level (3);
		// Escape toggles the pause panel, and pausing sets timeScale to 0. ResumePage sets it back
		// to 1.
		Run ("click GameManager CloseTargetPanel", "key Escape");
		Assert.True (Shown ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		Run ("key Escape");
		Assert.False (Shown ("PausePanel"));
		Run ("click GameManager PausePage", "click GameManager ResumePage");
		Assert.Equal (1, Time.timeScale);
		Run ("click GameManager switchCam");
		Assert.True (Shown ("cam2") && !Shown ("RCCMainCamera"));
		Run ("click GameManager switchCam");
		Assert.True (!Shown ("cam2") && Shown ("RCCMainCamera"));
		// A zombie health bar turns to face the active camera.
		var bar = Zombie<ZombieMovement> (new Vector3 (0, 0, 30)).health.transform;
		Assert.Equal (1, Vector3.Dot (bar.forward, (Find ("RCCMainCamera").transform.position - bar.position).normalized), 3);
		// Replay reloads the same theme with the target panel up. HomePage returns to Menu, saves
		// GoTOMenu as Menu and resets timeScale to 1.
		Run ("click GameManager PausePage", "click GameManager Replay", "wait 0.1");
		Assert.Equal ("Theme1", Engine.scene);
		Assert.True (Shown ("targetPanel"));
		Run ("click GameManager HomePage", "wait 0.1");
		Assert.Equal ("Menu", Engine.scene);
		Assert.Equal ("Menu", PlayerPrefs.GetString ("GoTOMenu"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LevelCompleteShowsTheResultAndLeadsOn ()
	{
		Level (1);
		Run ("click GameManager CloseTargetPanel");
		KillPathZombie (2);
		Run ("wait 5");
		// Completing level 1 the first time pays 200 coins and unlocks level 2. The result music
		// does not loop.
		Assert.Equal ("LEVEL 1", TextOf ("LevelNum"));
		Assert.Equal ("1/25", TextOf ("missionCount"));
		Assert.Equal ("200", TextOf ("CoinsText"));
		Assert.Equal ("200", TextOf ("TotalCoinsText"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsUnlocked"));
		Assert.Equal ("LevelCompleteMusic", Music.clip.name);
		Assert.False (Music.loop);
		Run ("click LevelComplete rateUs");
		Assert.True (Shown ("rateUspage") && !Shown ("LCPage"));
		Run ("click LevelComplete rateUsNO", "click LevelComplete GoMoregames");
		Assert.True (Shown ("LCPage") && !Shown ("rateUspage"));
		Assert.Contains ("AdManager ShowMoreGames", log.ToString ());
		// GoNext opens Menu directly on car selection, with the new coin total shown.
		Run ("click LevelComplete GoNext", "wait 0.1");
		Assert.True (Shown ("carselectionPage") && !Shown ("menuPage"));
		Assert.Equal ("Menu", PlayerPrefs.GetString ("GoTOMenu"));
		Assert.Equal ("200", TextOf ("Totalcoins"));
		Run ("click Menu showLevelsection", "click levelSelectionPage SelectLevel 1", "wait 0.1", "click GameManager CloseTargetPanel");
		KillPathZombie (2);
		Run ("wait 5");
		// Replaying level 1 pays only 50 coins, for a total of 250, and leaves LevelsUnlocked at
		// 2.
		Assert.Equal ("50", TextOf ("CoinsText"));
		Assert.Equal ("250", TextOf ("TotalCoinsText"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsUnlocked"));
		Run ("click LevelComplete Gohome", "wait 0.1");
		Assert.True (Shown ("menuPage"));
	}

	[Fact]
	public void LevelFailOffersRetryHomeAndRating ()
	{
		// Level 7 sets the selected level, so Retry from LevelFail goes through Loading back to
		// Theme2.
		Level (7);
		Application.LoadLevel ("LevelFail");
		Run ("wait 0.1");
		Assert.Equal ("LevelFailMusic", Music.clip.name);
		Run ("click LevelFail rateUs");
		Assert.True (Shown ("RateUsPage") && !Shown ("LFpage"));
		Run ("click LevelFail rateUsNo", "click LevelFail Moregames");
		Assert.True (Shown ("LFpage") && !Shown ("RateUsPage"));
		Assert.Contains ("AdManager ShowMoreGames", log.ToString ());
		Run ("click LevelFail Retry");
		Assert.Equal ("Loading", Engine.scene);
		Run ("wait 0.1");
		Assert.Equal ("Theme2", Engine.scene);
		Application.LoadLevel ("LevelFail");
		Run ("wait 0.1", "click LevelFail Gohome", "wait 0.1");
		Assert.Equal ("Menu", Engine.scene);
	}

	[Fact]
	public void OneSoundManagerPlaysEachScenesMusic ()
	{
		var sound = SoundManager.instance;
		Level (3);
		Assert.Equal ("GameMusic", Music.clip.name);
		Run ("click GameManager HomePage", "wait 0.1");
		// The SoundManager from Menu survives the trip to the level and back without a second
		// copy, and it switches its clip for each scene.
		Assert.Same (sound, SoundManager.instance);
		Assert.Single (Engine.Active, o => o.name == "SoundManager");
		Assert.Equal ("MenuMusic", Music.clip.name);
	}

	[Fact]
	public void LevelTableSetsTargetsTimersAndTargetFreeLevels ()
	{
		// Each tuple holds the level, its target count, its time-limit text and whether it is
		// target-free. For example, level 8 has 15 targets and a 400 s limit.
		foreach (var (level, target, time, free) in new[] { (1, "1", "UNLIMITED", false), (2, "2", "50", false), (8, "15", "400", true), (13, "10", "UNLIMITED", true), (20, "11", "300", true), (25, "11", "300", true) }) {
			Start ();
			Level (level);
			Assert.Equal (":\t\t" + target, TextOf ("TargetCountText"));
			Assert.Equal (":\t\t" + time, TextOf ("TargetTimeValue"));
			// The timer shows only on timed levels, InstantiateZombie only on target-free levels,
			// and the blaster intro camera only from level 5 on.
			Assert.Equal (time != "UNLIMITED", Shown ("timertext") && Shown ("timerBG"));
			Assert.Equal (free, Shown ("InstantiateZombie"));
			Assert.Equal (level >= 5, Shown ("BlasterPZCam"));
		}
	}

	[Fact]
	public void DamageDependsOnSpeedZombieKindUpgradeAndPower ()
	{
		Level (3);
		// At drive input 2 the car collides with the path zombie for 15 s without hurting it, so
		// its health stays at 2.
		Run ("click GameManager CloseTargetPanel", "drive 0 2", "wait 15");
		Assert.Contains ("collision", log.ToString ());
		Assert.Equal (2, Zombie<ZombieMovement> (new Vector3 (0, 0, 30)).healthValue);
		// A fast hit takes the runner from 2 to 1. Hitting the blaster zombie leaves it at 2, logs
		// BlasterZ and shows the video panel.
		Run ("drive 0 -20", "wait 3");
		Assert.Equal (1, Zombie<RunnerZombie> (new Vector3 (0, 0, -30)).healthValue);
		Run ("drive -13 1", "wait 10", "drive 0 20", "wait 1");
		Assert.Equal (2, Zombie<EnemyZombie> (new Vector3 (-130, 0, 0)).healthValue);
		Assert.Contains ("BlasterZ", log.ToString ());
		Assert.True (Shown ("VideoPanel"));

		Start ();
		Level (3);
		Run ("click GameManager CloseTargetPanel", "drive 20 0", "wait 7");
		// Driving right hits an enemy zombie: it loses one health and its Animator's Anim is set
		// to 2.
		var knocked = Zombie<EnemyZombie> (RCC_CarControllerV3.instance.transform.position);
		Assert.Equal (1, knocked.healthValue);
		Assert.Equal (2, knocked.GetComponent<Animator> ().GetInteger ("Anim"));

		Start ();
		Run ("pref selectedPart 2", "pref CarupgareStatus1 1");
		var game = Level (3);
		Run ("click GameManager CloseTargetPanel", "drive 20 0", "wait 7");
		// With upgraded car 1, the rightward run pays 500 coins, and a path-zombie hit still takes
		// only 1 health. With the car power on, a zombie near z 50 dies within a second.
		Assert.Equal (500, game.Coins);
		Run ("drive -20 0", "wait 7", "drive 0 20", "wait 1.5");
		Assert.Equal (1, Zombie<ZombieMovement> (new Vector3 (0, 0, 30)).healthValue);
		Run ("click GameManager CarPowerEnable", "wait 1");
		Assert.True (Zombie<ZombieMovement> (new Vector3 (0, 0, 50)).isdead);
	}

	[Fact]
	public void CoinsDependOnZombieKindAndOnAPlayedLevel ()
	{
		// Unlocked 3 makes level 3 a first play and unlocked 4 a replay. Coins add up after the
		// path zombie, the runner and the enemy zombie: 200, +500, +500 the first time, and 50,
		// +100, +50 on a replay.
		foreach (var (unlocked, coins) in new[] { (3, new[] { 200, 700, 1200 }), (4, new[] { 50, 150, 200 }) }) {
			Start ();
			var game = Level (3, unlocked, 3);
			Run ("click GameManager CloseTargetPanel", "drive 0 20", "wait 1.5");
			Assert.Equal (coins [0], game.Coins);
			Run ("drive 0 -20", "wait 3");
			Assert.Equal (coins [1], game.Coins);
			Run ("drive 0 20", "wait 1.5", "drive 20 0", "wait 7");
			Assert.Equal (coins [2], game.Coins);
		}
	}

	[Fact]
	public void DiffLevelMultipliesZombieHealth ()
	{
		// DiffLevel 2 triples the base health of 2 and DiffLevel 7 multiplies it by five, for all
		// three zombie kinds.
		foreach (var (diff, times) in new[] { (2, 3), (7, 5) }) {
			Start ();
			Run ("pref DiffLevel " + diff);
			Level (3);
			Assert.Equal (2 * times, Zombie<ZombieMovement> (Vector3.zero).maxHealth);
			Assert.Equal (2 * times, Zombie<RunnerZombie> (Vector3.zero).healthValue);
			Assert.Equal (2 * times, Zombie<EnemyZombie> (Vector3.zero).maxHealth);
		}
	}

	[Fact]
	public void IntroPopUpsShowTheirHelp ()
	{
		Run ("pref firstTime 0");
		var game = Level (1);
		// With firstTime 0, level 1 starts with no enemies. Its help pop-up closes itself about 27
		// s after the target panel, and then a zombie is present.
		Assert.Empty (Engine.Active.Where (o => o.GetComponent<Enemy> () != null));
		Run ("click GameManager CloseTargetPanel", "wait 5");
		Assert.True (Shown ("HelpPopupPage") && Shown ("AccelHelp"));
		Run ("wait 22.1");
		Assert.False (Shown ("HelpPopupPage") || game.popUpEnabled);
		Assert.True ((bool)Zombie<ZombieMovement> (Vector3.zero));

		Start ();
		Level (2);
		// Level 2 introduces the timer power-up: its camera appears at 3 s and its help at 7 s,
		// which hides the HUD. Closing the help ends both.
		Run ("click GameManager CloseTargetPanel", "wait 3.1");
		Assert.True (Shown ("timerPZCam"));
		Run ("wait 4");
		Assert.True (Shown ("TImerPHelp") && !Shown ("ingameHud"));
		Run ("click GameManager closePopUp TImerPHelp");
		Assert.True (!Shown ("TImerPHelp") && !Shown ("timerPZCam") && Shown ("ingameHud"));

		Start ();
		Level (4);
		// Level 4 shows the blaster intro at 7 s, then 3.5 s later the diffuse intro replaces the
		// blaster help.
		Run ("click GameManager CloseTargetPanel", "wait 7.1");
		Assert.True (Shown ("BlasterPZCam") && Shown ("blasterHelp"));
		Run ("wait 3.5");
		Assert.True (Shown ("DiffusePZCam") && Shown ("diffuseHelp") && !Shown ("blasterHelp"));

		Start ();
		// Selecting the part alone triggers the power booster help at 3 s. It closes itself by 6 s
		// and records firstTimeUpCar.
		Run ("pref selectedPart 2");
		Level (3);
		Run ("click GameManager CloseTargetPanel", "wait 3.1");
		Assert.True (Shown ("powerboosterPHelp"));
		Run ("wait 3");
		Assert.False (Shown ("powerboosterPHelp") || GameManager.instance.popUpEnabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("firstTimeUpCar"));
	}

	[Fact]
	public void AttacksSpareAShieldOrAPopUpDentWithDeformAndEmptyHealthFails ()
	{
		Level (3);
		// After the shield is collected, the player keeps 150 health while an enemy zombie
		// attacks. A second later the video panel appears.
		Run ("click GameManager CloseTargetPanel", "drive -20 0", "wait 3.6", "drive 0 0", "wait 46.8");
		Assert.True (Zombie<EnemyZombie> (RCC_CarControllerV3.instance.transform.position).Attcking);
		Assert.Equal (150, PlayerController.instance.health);
		Run ("wait 1");
		Assert.True (Shown ("VideoPanel"));

		Start ();
		Level (4);
		// On level 4, while the diffuse help pop-up is open, the attack does no damage: health
		// stays at 100 and DeformtEST is not called.
		Run ("click GameManager CloseTargetPanel", "wait 69");
		Assert.True (Zombie<EnemyZombie> (Vector3.zero).Attcking);
		Assert.Equal (100, PlayerController.instance.health);
		Assert.DoesNotContain ("DeformtEST", log.ToString ());
		Run ("click GameManager closePopUp diffuseHelp", "wait 0.5");
		// Once the pop-up closes, the attack lowers health and dents the car through DeformtEST.
		// Within a second after that the video panel shows and time stops.
		Assert.InRange (PlayerController.instance.health, 1, 99);
		Assert.Contains ("DeformtEST", log.ToString ());
		Run ("wait 1");
		Assert.True (Shown ("VideoPanel"));
		Assert.Equal (0, Time.timeScale);
	}
}
