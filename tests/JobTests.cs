// One short test a job of shared/JOBS.md, typed into the example as a user would, then the rules the
// jobs rest on.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives the example through its console: the input is one line per command, and the
/// checks read the printed lines or the engine's objects and prefs after Main returns.
/// </summary>
public class JobTests {

	// Starts the example afresh, types the lines into it and gives back what it printed.
	static string Play (params string[] lines) {
		StringWriter output = new StringWriter();
		// Output is redirected before Main runs, so every line the example prints, from its first
		// scene load on, lands in the returned text.
		Console.SetOut(output);
		// The commands are joined with newlines into one reader; with no lines the input is empty,
		// and Main starts with nothing to read.
		Console.SetIn(new StringReader(string.Join("\n", lines)));
		Program.Main();
		return output.ToString();
	}

	// From the menu, career mode, to the driving scene of the level, with the saved progress.
	static string[] Track (int level, int saved) {
		// Six commands: set the saved progress, then four taps, then two seconds of waiting.
		// Track(1, 1) saves progress 1 and picks paint 2 and track 1; the tests expect the scene
		// loads "0 3 1 2".
		return new[] { "pref trackcounter " + saved, "tap RaceBtnUp", "tap ModeSelect 1", "tap CarPaint 2", "tap SelectTrack " + level, "wait 2" };
	}

	/// <summary>
	/// Every drive runs track 2 with progress 2, and the extra commands follow the arrival in scene
	/// 2.
	/// </summary>
	static string Drive (params string[] lines) { return Play(Track(2, 2).Concat(lines).ToArray()); }

	// Picks up the car, delivers it and waits for the win dialog.
	static string Win (int level, int saved, params string[] lines) {
		// After the track, 19 seconds of waits surround two moves of the player to z 50 and then z
		// 100, with FinishPoint printed between them; the extra commands run only after the last
		// wait.
		return Play(Track(level, saved).Concat(new[] { "wait 4", "move Player 0 0 50", "wait 7", "show FinishPoint", "move Player 0 0 100", "wait 8" }).Concat(lines).ToArray());
	}

	/// <summary>
	/// The hurdle test expects this to give null for a name that no object carries.
	/// </summary>
	static GameObject Obj (string name) { return Engine.objects.Find(o => o.name == name); }
	/// <summary>
	/// It uses activeInHierarchy, so an object under an inactive parent counts as inactive; a name
	/// with no object throws a NullReferenceException here.
	/// </summary>
	static bool Active (string name) { return Obj(name).activeInHierarchy; }
	/// <summary>
	/// This is world x, not local; the tests compare it with 0 for a dialog on screen and with -8
	/// after it slides away.
	/// </summary>
	static float X (string name) { return Obj(name).transform.position.x; }
	static WheelCollider Wheel (string name) { return Obj(name).GetComponent<WheelCollider>(); }
	/// <summary>
	/// Instance is read on every access, so after each Play it gives that run's manager.
	/// </summary>
	static GameManager Game { get { return GameManager.Instance; } }

	// The first group of each match of the pattern, in order.
	static string Found (string shown, string pattern) {
		// Only group 1 of each match is kept, joined by spaces, and no match gives an empty
		// string. Output "scene 0 loaded … scene 3 loaded" gives "0 3" under the Scenes pattern.
		return string.Join(" ", Regex.Matches(shown, pattern).Select(m => m.Groups[1].Value));
	}

	// Each track's children: 1 where it carries a lock.
	static string Locks () { return string.Concat(Enumerable.Range(1, 10).Select(i => Obj("Track" + i).transform.childCount)); }

	static string Scenes (string shown) { return Found(shown, @"scene (\d+) loaded"); }

	static void AssertGameOver () {
		Assert.True(Active("GameOverText"));
		// DoesNotContain with a predicate passes only when none of the four names is active.
		Assert.DoesNotContain(new[] { "WinText", "PauseText", "ResumeBtn", "NextButton" }, Active);
		Assert.True(Obj("GameOverSound").audio.isPlaying);
		Assert.Equal(0, X("DialogBox"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Obj("Controlls").GetComponent<Controlls>().isAccelEnabled);
	}

	[Fact]
	public void MenuOpensWithPanelsHiddenAndItsAds () {
		string shown = Play();
		Assert.DoesNotContain(new[] { "ModeSelect", "HelpScreen", "ExitDialog", "RateUs", "RestoreBtn" }, Active);
		// The menu's start must end with exactly these three ad lines, in this order.
		Assert.EndsWith("ConsoliAds HideBanner\nConsoliAds ShowBanner\nConsoliAds ShowAd 0\n", shown);
	}

	[Fact]
	public void MenuModeOnePaintAndTrackOneReachDriving () {
		string shown = Play(Track(1, 1));
		// Four loads: menu 0, then 3 after ModeSelect, 1 after the paint, and 2 after the track
		// and its wait.
		Assert.Equal("0 3 1 2", Scenes(shown));
		Assert.Equal(2, GameManager.Instance.selectedMode);
		Assert.False(GameManager.Instance.FreeModeActive);
		Assert.Equal(2, GameManager.Instance.carColorNumber);
		Assert.Equal(1, GameManager.Instance.currentLevel);
	}

	[Fact]
	public void ModeTwoDrivesFreeWithNoLevelAndNoTimer () {
		// 230 seconds is longer than the 225 that end the career game in
		// CareerTimerWarnsThenEndsTheGame.
		string shown = Play("tap RaceBtnUp", "tap ModeSelect 2", "wait 230");
		Assert.Equal("0 2", Scenes(shown));
		Assert.True(Game.FreeModeActive);
		Assert.DoesNotContain(Enumerable.Range(1, 10), i => Active("Level" + i));
		Assert.False(Game.overG);
	}

	[Fact]
	public void MenuPanelsOpenCloseAndSlide () {
		string shown = Play("tap HelpBtnUp", "show HelpScreen", "tap HideHelpScreen", "tap HideUpdateScreen", "wait 1");
		Assert.Contains("HelpScreen active", shown);
		Assert.False(Active("HelpScreen"));
		Assert.Equal(-8, X("NewUpdate"));
	}

	[Fact]
	public void EscapeAsksToLeaveOnAndroidOnly () {
		// The first Escape, before the platform is set, leaves the dialog closed. After
		// YesButtonUp the example quits, so the fourth show prints nothing and only three states
		// are found.
		string shown = Play("key Escape", "show ExitDialog", "platform Android", "key Escape", "show ExitDialog",
			"tap NoButtonUp", "show ExitDialog", "tap YesButtonUp", "show ExitDialog");
		Assert.Equal("inactive active inactive", Found(shown, @"ExitDialog (\w+)"));
		Assert.EndsWith("quit\n", shown);
	}

	[Fact]
	public void RateFeedbackAndMoreGamesOpenTheirAddresses () {
		string shown = Play("tap RateUsBtn", "tap SendEmail", "tap MoreFun");
		// Each tap prints one line, and ".*" stops at its end, so the three addresses come back in
		// tap order.
		Assert.Equal("https://example.com/rate mailto:support@example.com?subject=Feedback%3A%20Heavy%20Tow%20Truck%20Simulator%20%7C%20V8%20%7C%20Android&body= https://example.com/more-games",
			Found(shown, "open URL (.*)"));
		Assert.True(PlayerPrefs.saved.ContainsKey("RatingDate"));
	}

	[Fact]
	public void RemoveAdsAndRestoreAnswerUnpaid () {
		string shown = Play("tap RemoveAdsUp", "tap RestoreBtnUp");
		Assert.Contains("Store BuyItem towtruck_unlock_remove_ads: unpaid", shown);
		Assert.Contains("Store RestoreTransactions", shown);
		Assert.False(PlayerPrefsX.GetBool("towtruck_unlock_remove_ads"));
		// The only HideBanner is the one from the menu's own start, so the unpaid purchase hides
		// nothing.
		Assert.Single(Regex.Matches(shown, "HideBanner"));
	}

	[Fact]
	public void PaintIgnoresUnknownColoursAndLeadsOnOrBack () {
		// Colour 7 loads nothing and leaves colour 0; PlayBtn then loads 1. BackButton goes from 1
		// to 3 and later from 3 to 0, and Escape from 3 to 0.
		string shown = Play("tap RaceBtnUp", "tap ModeSelect 1", "tap CarPaint 7", "tap PlayBtn", "tap BackButton", "key Escape",
			"tap RaceBtnUp", "tap ModeSelect 1", "tap BackButton");
		Assert.Equal("0 3 1 3 0 3 0", Scenes(shown));
		Assert.Equal(0, Game.carColorNumber);
	}

	[Fact]
	public void LockedTrackDoesNotLoadAndAnOpenOneLoadsAfterItsPreview () {
		// With progress 3, track 5 loads nothing even after three seconds, and Escape goes from 1
		// straight to menu 0. Track 1 shows its loading screen and preview before scene 2.
		string shown = Play("pref trackcounter 3", "tap RaceBtnUp", "tap ModeSelect 1", "tap PlayBtn", "tap SelectTrack 5", "wait 3", "key Escape",
			"tap RaceBtnUp", "tap ModeSelect 1", "tap PlayBtn", "tap SelectTrack 1", "show BackLoading", "show LevelPre1", "wait 2");
		Assert.Equal("0 3 1 0 3 1 2", Scenes(shown));
		Assert.Equal("active active", Found(shown, @"(?:BackLoading|LevelPre1) (\w+)"));
		Assert.Equal(1, Game.currentLevel);
	}

	[Fact]
	public void TracksAboveTheSavedProgressAreLocked () {
		Play("tap RaceBtnUp", "tap ModeSelect 1", "tap PlayBtn");
		// With no saved progress only Track1 has no lock; with progress 3 Tracks 1 to 3 are open.
		Assert.Equal("0111111111", Locks());
		Play("pref trackcounter 3", "tap RaceBtnUp", "tap ModeSelect 1", "tap PlayBtn");
		Assert.Equal("0001111111", Locks());
	}

	[Fact]
	public void LevelStartsWithItsLevelAndTheTruckAfterTheNotification () {
		// Gas is held from the third second on. Its first reading is 0 while the notification is
		// up, and the final reading is 39 on WheelRL.
		string shown = Drive("wait 1", "show HelpDialog1", "press Gas", "wait 0.5", "show WheelRL", "wait 3");
		Assert.Equal(new[] { "Level2" }, Enumerable.Range(1, 10).Select(i => "Level" + i).Where(Active));
		Assert.DoesNotContain(new[] { "FinishPoint", "TimerTxt" }, Active);
		Assert.Equal(-8, X("DialogBox"));
		Assert.True(Obj("Camera1").camera.enabled);
		Assert.False(Obj("Camera2").camera.enabled);
		Assert.Contains("HelpDialog1 active (0, 0, 6)", shown);
		Assert.Equal(-8, X("HelpDialog1"));
		Assert.Equal("0", Found(shown, @"motorTorque=(\S+)"));
		Assert.Equal(39, Wheel("WheelRL").motorTorque);
	}

	[Fact]
	public void TruckDrivesWithPedalsButtonsAndSteering () {
		// Pedals and buttons give the same numbers on the rear wheel: gas 39, the gear lever -39,
		// and brake 0 torque with 90 brake torque. Left and right put -30 and 30 on WheelFL, and
		// letting go puts back 0. The eleven readings come in show order.
		string shown = Drive("wait 4", "press Gas", "wait 0.5", "show WheelRL", "press Gearlevel", "show WheelRL", "press Break", "show WheelRL", "release",
			"tap AccelDown", "show WheelRL", "tap AccelUp", "tap ReverseDown", "show WheelRL", "tap ReverseUp", "tap BreakDown", "show WheelRL", "tap BreakUp",
			"show WheelRL", "tap left", "show WheelFL", "tap leftup", "tap right", "show WheelFL", "tap rightup", "show WheelFL",
			"press Gas", "release Gearlevel", "show WheelRL");
		Assert.Equal("39 -39 0 39 -39 0 0 0 0 0 0", Found(shown, @"motorTorque=(\S+)"));
		Assert.Equal("0 0 90 0 0 90 0 0 0 0 0", Found(shown, @"brakeTorque=(\S+)"));
		Assert.Equal("0 0 0 0 0 0 0 -30 30 0 0", Found(shown, @"steerAngle=(\S+)"));
	}

	[Fact]
	public void TouchesTiltAndFourWheelDriveDriveTheTruck () {
		// With four-wheel drive, gas puts 39 on both WheelRL and WheelFL. A tilt of 0.5 steers
		// WheelFL by 10, and brake then gives the front wheel 0 torque and 90 brake torque.
		string shown = Play(new[] { "platform Android", "pref steering 1", "pref fourwheeldrive 1" }.Concat(Track(2, 2))
			.Concat(new[] { "wait 4", "tilt 0.5", "press Gas", "wait 0.5", "show WheelRL", "show WheelFL", "press Break" }).ToArray());
		Assert.Equal("39 39", Found(shown, @"motorTorque=(\S+)"));
		Assert.Equal("0 10", Found(shown, @"steerAngle=(\S+)"));
		Assert.Equal(0, Wheel("WheelFL").motorTorque);
		Assert.Equal(90, Wheel("WheelFL").brakeTorque);
	}

	[Fact]
	public void CareerTimerWarnsThenEndsTheGame () {
		// Counting the track's two seconds, the fuel sound is off at 182 seconds and plays at 197,
		// and the game is over by 227. The AccelDown tap checks that acceleration stays off.
		string shown = Drive("wait 180", "show FuelSound", "wait 15", "show FuelSound", "wait 30", "tap AccelDown");
		Assert.Equal("False True", Found(shown, @"isPlaying=(\w+)"));
		AssertGameOver();
	}

	[Fact]
	public void PickupLoadsTheCarUnderTheAnimationCamera () {
		Drive("wait 4", "move Player 0 0 50", "wait 1");
		Assert.Equal(new[] { "GameoverBar", "LevelCar2", "AniCar2", "AnimationCamera" },
			"GameoverBar StopPoint LevelCar LevelCar2 AniCar2 AnimationCamera Main_Camera MapCam hcamera".Split(' ').Where(Active));
		// The truck's local x must be between 0.5 and 4.5 one second into the pickup.
		Assert.InRange(Obj("TruckAni").transform.localPosition.x, 0.5f, 4.5f);
	}

	[Fact]
	public void DeliveryWinsAndOpensTheNextTrack () {
		string shown = Win(2, 2, "tap AccelDown");
		Assert.Contains("FinishPoint active", shown);
		Assert.Equal(new[] { "WinText", "NextButton", "Main_Camera" }, "WinText NextButton GameOverText PauseText ResumeBtn Main_Camera AnimationCamera".Split(' ').Where(Active));
		Assert.True(Obj("WinSound").audio.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("CountRateUs"));
		Assert.Equal(3, Game.currentLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("trackcounter"));
		Assert.False(Obj("Player").GetComponent<CarController>().enabled);
		Assert.False(Obj("Controlls").GetComponent<Controlls>().isAccelEnabled);
	}

	[Fact]
	public void SavedProgressStaysAtTenAndOnlyMovesPastIt () {
		// A win on track 10 keeps progress at 10 and gives no NextButton. A win on track 2 with
		// progress 5 leaves 5.
		Win(10, 10);
		Assert.Equal(10, PlayerPrefs.GetInt("trackcounter"));
		Assert.True(Active("WinText"));
		Assert.False(Active("NextButton"));
		Win(2, 5);
		Assert.Equal(5, PlayerPrefs.GetInt("trackcounter"));
	}

	[Fact]
	public void CrashIntoABuildingEndsTheGame () {
		// Touching StopPoint still prints overG=False; it is the building that ends the game, a
		// second later.
		string shown = Drive("wait 4", "collide Player StopPoint", "show GameManager", "collide Player Building1", "wait 1", "tap AccelDown");
		Assert.Contains("overG=False", shown);
		AssertGameOver();
	}

	[Fact]
	public void PauseHoldsTheGameUntilResumeAndTheOtherButtonsLoad () {
		// While paused, AccelDown and the camera tap change nothing, so Camera1 stays enabled.
		Drive("wait 4", "tap pauseButton", "wait 1", "tap AccelDown", "tap SetCurrentCamera");
		Assert.Equal(new[] { "PauseText" }, "PauseText WinText GameOverText NextButton".Split(' ').Where(Active));
		Assert.Equal(0, X("DialogBox"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Obj("Controlls").GetComponent<Controlls>().isAccelEnabled);
		Assert.True(Obj("Camera1").camera.enabled);
		Drive("wait 4", "tap pauseButton", "wait 1", "tap resumeBtn", "wait 1");
		Assert.Equal(-8, X("DialogBox"));
		Assert.All("PauseText WinText GameOverText NextButton".Split(" "), name => Assert.True(Active(name)));
		Assert.Equal(1, Time.timeScale);
		// Replay reloads scene 2, and the main menu button loads 0.
		Assert.Equal("0 3 1 2 2 0", Scenes(Drive("tap replayBtn", "tap mainMenuBtn")));
	}

	[Fact]
	public void AfterAWinReplayKeepsTheLevelAndNextGoesOn () {
		Assert.EndsWith("2 2", Scenes(Win(2, 2, "tap replayBtn")));
		Assert.Equal(2, Game.currentLevel);
		Assert.True(Active("Level2"));
		string shown = Win(2, 2, "tap NextBtn", "wait 1", "show LoadingNextLevel", "show LevelPre3", "show RestartBtn", "wait 1");
		Assert.Equal("active active", Found(shown, @"(?:LoadingNextLevel|LevelPre3) (\w+)"));
		// The first coordinate of RestartBtn must start with a digit from 1 to 6 followed by a
		// decimal point.
		Assert.Matches(@"RestartBtn active \([1-6]\.", shown);
		Assert.EndsWith("2 2", Scenes(shown));
		Assert.True(Active("Level3"));
	}

	[Fact]
	public void CamerasSettingsAndHelpSwitchExceptWhilePaused () {
		// The second camera tap turns Camera1 back on. The camera and settings taps made while the
		// help screen is up are ignored, so the camera stays on and the settings stay closed.
		string shown = Drive("wait 4", "tap SetCurrentCamera", "show Camera1", "tap SetCurrentCamera", "tap settingDialog", "show SettingDialog", "tap settingDialog",
			"tap showHelpScreen", "wait 1", "show HelpScreen", "tap SetCurrentCamera", "tap settingDialog", "tap hideHelpScreen", "wait 1");
		Assert.Contains("Camera enabled=False", shown);
		Assert.True(Obj("Camera1").camera.enabled);
		Assert.Contains("SettingDialog active", shown);
		Assert.False(Active("SettingDialog"));
		Assert.Contains("HelpScreen active (0, 0, 6)", shown);
		Assert.Equal(-8, X("HelpScreen"));
	}

	[Fact]
	public void BankPinShrinksToHalfAndGrowsBackOnLevelOne () {
		// At 0.78 seconds after arrival the pin is at half scale; a second later it is back at 1.
		string shown = Play(Track(1, 1).Concat(new[] { "wait 0.78", "show BankPin", "wait 1" }).ToArray());
		Assert.Contains("BankPin active (0, 0, 0) scale (0.5, 0.5, 0.5)", shown);
		Assert.Equal(1, Obj("BankPin").transform.localScale.x);
	}

	[Fact]
	public void TrafficCarFollowsItsWaypointsAndStopsForThePlayer () {
		string shown = Drive("wait 4", "show TrafficCar", "trigger TrafficCar Waypoint1", "show Waypoint2", "trigger TrafficCar Waypoint2",
			"trigger TrafficCar Waypoint3", "trigger TrafficCar Player", "show TrafficCar", "untrigger TrafficCar Player");
		// The car starts at 2 along x. It stands still while the player is in its trigger and
		// moves at speed 2 again after the untrigger.
		Assert.Equal("(2, 0, 0) (0, 0, 0)", Found(shown, @"velocity=(\([^)]*\))"));
		Assert.Contains("Waypoint2 active", shown);
		// After the third waypoint only Waypoint1 is active again.
		Assert.Equal(new[] { "Waypoint1" }, new[] { "Waypoint1", "Waypoint2", "Waypoint3" }.Where(Active));
		Assert.Equal(2, Obj("TrafficCar").rigidbody.velocity.magnitude, 2);
	}

	[Fact]
	public void PedestrianWalksThereInItsTimeAndBack () {
		Drive("wait 2.5");
		// The yaw must equal 180 to one decimal place after two and a half seconds.
		Assert.Equal(180, Obj("Pedestrian").transform.eulerAngles.y, 1);
		Assert.InRange(Obj("Pedestrian").transform.position.z, 7, 8.5f);
	}

	[Fact]
	public void HurdleWithTwoChildrenIsRemoved () {
		Drive("wait 0.1");
		Assert.Null(Obj("Hurdle2"));
		Assert.NotNull(Obj("Hurdle1"));
	}

	[Fact]
	public void BillboardShowsItsNewTexture () {
		Drive();
		GameObject billboard = Obj("Billboard");
		Assert.NotNull(billboard.renderer.material.mainTexture);
		Assert.Same(billboard.GetComponent<ChangeTexture>().texNew, billboard.renderer.material.mainTexture);
	}

	[Fact]
	public void AdsShowAtSceneStartAndWithEachDialogUntilResume () {
		string shown = Play("tap RaceBtnUp", "tap ModeSelect 2", "wait 4", "tap pauseButton", "wait 1", "show ResettingObject", "tap resumeBtn", "wait 1");
		// (?s) lets "." cross lines, so these must appear in this order anywhere after scene 2
		// loads.
		Assert.Matches("(?s)scene 2 loaded.*ShowAd 0.*ShowAd 2.*FinalSceneAds", shown);
		Assert.Null(Obj("ResettingObject").GetComponent<FinalSceneAds>());
	}

	[Fact]
	public void RatingPromptOpensOnEveryThirdVisitAndHoldsTheMenu () {
		string shown = Play("pref rating_dialog 2", "tap RaceBtnUp", "tap ModeSelect 1", "key Escape", "tap RaceBtnUp", "show ModeSelect", "show RateUs",
			"tap hideRateUs", "tap RaceBtnUp", "tap ModeSelect 1", "key Escape");
		Assert.Equal("inactive active", Found(shown, @"(?:ModeSelect|RateUs) (\w+)"));
		Assert.Equal("0 3 0 3 0", Scenes(shown));
		Assert.False(Active("RateUs"));
	}

	[Fact]
	public void StoreDeliversOnlyWhenATestSaysSoAndThenRemovesAds () {
		// delivers is static and shared, so it is put back in finally and no later test sees
		// purchases delivered.
		StoreInventory.delivers = true;
		try {
			string shown = Play("tap RemoveAdsUp");
			Assert.Contains("delivered\nConsoliAds HideBanner\n", shown);
			Assert.True(PlayerPrefsX.GetBool("towtruck_unlock_remove_ads"));
		}
		finally {
			StoreInventory.delivers = false;
		}
	}

	[Fact]
	public void NoAdsOnceAdsAreRemoved () {
		string shown = Play(new[] { "pref towtruck_unlock_remove_ads 1", "tap RaceBtnUp", "tap ModeSelect 1", "key Escape" }.Concat(Track(1, 1)).Concat(new[] { "wait 4", "tap pauseButton", "wait 1" }).ToArray());
		// The search starts at the first scene 3 load, so the menu's own start is not checked.
		// That line must be printed, or Substring throws.
		Assert.DoesNotMatch("ShowBanner|ShowAd [12]", shown.Substring(shown.IndexOf("scene 3 loaded")));
		Assert.NotNull(Obj("ResettingObject").GetComponent<FinalSceneAds>());
	}
}
