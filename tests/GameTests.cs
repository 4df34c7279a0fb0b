/*
 * Drives the game through Program.Act, the same lines a player would type, and then checks the
 * outcome in Engine's object list, PlayerPrefs, Engine.logged and a few static fields. The helpers
 * Get, Active and TextOf search Engine.Objects, which includes inactive objects, so they can check
 * things that GameObject.Find would skip. Engine and the game's statics are shared by the whole
 * process, so the assembly attribute turns off parallel runs. Most tests first store prefs with
 * "pref" and then load or open a scene, because the scripts of that scene read those prefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game's scripts played through the example's scenes and actions, then the rules
/// and branches they rest on. Each test starts from a reset engine and fresh statics.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Reset also clears the scene list, so Program.Start registers the scenes again and then runs
	/// the loading scene through to MainMenu before any test body runs.
	/// </summary>
	public GameTests ()
	{
		Engine.Reset ();
		GameConstants.sceneToLoad = "MainMenu";
		GameConstants.wasInGamePlay = false;
		LevelSelectionScript.temp = 0;
		Program.Start ();
	}

	static void Act (params string[] lines)
	{
		foreach (var line in lines)
			Program.Act (line);
	}

	/// <summary>
	/// The search covers every object of the current scene, active or not. First throws when no
	/// object has that name, and the test then fails.
	/// </summary>
	static GameObject Get (string name)
	{
		return Engine.Objects.First (o => o.name == name);
	}

	static bool Active (string name)
	{
		return Get (name).activeInHierarchy;
	}

	static string TextOf (string name)
	{
		return Get (name).GetComponent<Text> ().text;
	}

	static bool Logged (string text)
	{
		return Engine.logged.Any (l => l.Contains (text));
	}

	/// <summary>
	/// The saved story count is stored before the selection scene loads. The list argument is the
	/// name of the button method to click, either AllLevels or ChallengingLevelsClick.
	/// </summary>
	static void OpenList (string list, int unlocked)
	{
		Act ("pref Levels Unlocked " + unlocked, "load LevelSelectionScroll", "click " + list);
	}

	/// <summary>
	/// Plays a story level and wins it.
	/// </summary>
	static void Complete (int level)
	{
		OpenList ("AllLevels", level);
		Act ("click LevelButtonClick " + level, "show GameComplete");
	}

	[Fact]
	public void LoadingScreenTurnsFractionsIntoPixelsAndLoadsTheNamedScene ()
	{
		// Scene 0 is loaded again so the test can hold its LoadingScript. On a 1280 by 720 screen
		// the fractions 0.25, 0.8, 0.5 and 0.05 become 320, 576, 640 and 36, and that single frame
		// also loads MainMenu.
		Engine.Load (0);
		var loading = Engine.Objects.First ().GetComponent<LoadingScript> ();
		Engine.Frame (1 / 60f);
		Assert.Equal (new[] { 320f, 576f, 640f, 36f }, new[] { loading.x, loading.y, loading.width, loading.height });
		Assert.Equal ("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void SelectionMenuUnlocksUpToTheSavedCount ()
	{
		Act ("pref Levels Unlocked 3", "load LevelSelectionScroll");
		Assert.Equal (new[] { true, false, false, true }, Enumerable.Range (1, 4).Select (i => Active ("Levels Lock " + i)));
		Assert.True (Active ("Unlock All Button"));
	}

	[Fact]
	public void SelectionMenuAfterUnlockAllHidesTheButtonAndEndlessLock ()
	{
		Act ("pref UnlockAll 1", "load LevelSelectionScroll");
		Assert.False (Active ("Unlock All Button"));
		Assert.False (Active ("Endless Lock"));
		Assert.Equal (10, PlayerPrefs.GetInt ("Levels Unlocked"));
	}

	[Fact]
	public void StoryListShowsUnlockedLevels ()
	{
		OpenList ("AllLevels", 2);
		// temp is 1 after the story list opens and 2 after the challenge list opens.
		Assert.Equal (1, LevelSelectionScript.temp);
		Assert.True (Active ("Story List"));
		Assert.False (Active ("Modes"));
		Assert.False (Active ("Levels Lock 2"));
		Assert.True (Active ("Levels Lock 3"));
	}

	[Fact]
	public void ChallengeListUnlocksUpToTheSavedChallengeCount ()
	{
		// Challenge progress is saved under its own key, "Levels Unlocked2", apart from the story
		// count.
		Act ("pref Levels Unlocked2 3");
		OpenList ("ChallengingLevelsClick", 1);
		Assert.Equal (2, LevelSelectionScript.temp);
		Assert.True (Active ("Challenge List"));
		Assert.False (Active ("Endless Button"));
		Assert.Equal (new[] { true, false, false, true }, Enumerable.Range (1, 4).Select (i => Active ("Levels2 Lock " + i)));
	}

	[Fact]
	public void AChallengeCompletionUnlocksTheNextChallengeLevelToTap ()
	{
		// The Level5 flag is set first so the test can show that playing a challenge level clears
		// it.
		Act ("pref Level5 1");
		OpenList ("ChallengingLevelsClick", 1);
		// Only one challenge level is unlocked at this point, so tapping level 2 stays in the
		// selection scene.
		Act ("click LevelButtonClick 2");
		Assert.Equal ("LevelSelectionScroll", Engine.SceneName);
		Act ("click LevelButtonClick 1", "show GameComplete");
		// Winning challenge level 1 raises "Levels Unlocked2" from 1 to 2, which is what makes
		// level 2 playable on the next visit.
		Assert.Equal (2, PlayerPrefs.GetInt ("Levels Unlocked2"));
		OpenList ("ChallengingLevelsClick", 1);
		Act ("click LevelButtonClick 2");
		Assert.Equal ("Level 1", Engine.SceneName);
		Assert.Equal (new[] { 2, 2 }, new[] { "Selected Level", "Selected Level2" }.Select (k => PlayerPrefs.GetInt (k)));
		// After level 2 is played only its own flag is 1. Level1 and Level5 read as 0.
		Assert.Equal (new[] { 0, 1, 0 }, new[] { "Level1", "Level2", "Level5" }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.Equal ("Pick up Tourists and Drop them to the check post", TextOf ("Objective"));
	}

	[Fact]
	public void TappingAStoryLevelSavesItsDataAndPlaysIt ()
	{
		OpenList ("AllLevels", 2);
		// The AudioSource is kept before the tap because the tap loads Level 1, which removes
		// LevelSelection from Engine.Objects, and Get would then throw.
		var click = Get ("LevelSelection").GetComponent<AudioSource> ();
		Act ("click LevelButtonClick 2");
		Assert.True (click.isPlaying);
		Assert.Equal ("Level 1", Engine.SceneName);
		Assert.Equal (2, PlayerPrefs.GetInt ("Selected Level"));
		Assert.Equal ("Pick up Tourists and Drop them to the check post", PlayerPrefs.GetString ("Objective"));
		// Story level 2 saves 1 bus stop, 2 passengers and a time of 300.
		Assert.Equal (new[] { 1, 2, 300 }, new[] { "Bus Stops Count", "Passengers Count", "Level Time" }.Select (k => PlayerPrefs.GetInt (k)));
	}

	[Fact]
	public void TappingALockedLevelOnlyClicks ()
	{
		OpenList ("AllLevels", 2);
		var click = Get ("LevelSelection").GetComponent<AudioSource> ();
		Act ("click LevelButtonClick 3");
		Assert.True (click.isPlaying);
		Assert.Equal ("LevelSelectionScroll", Engine.SceneName);
		// 0 is GetInt's default, which shows that the locked tap saved nothing.
		Assert.Equal (0, PlayerPrefs.GetInt ("Selected Level"));
	}

	[Fact]
	public void BackFromAListRestoresTheMenuThenLeavesIt ()
	{
		OpenList ("AllLevels", 1);
		// The first Back closes the list and brings the menu back. The second Back leaves the
		// selection scene.
		Act ("click BackButtonClick");
		Assert.False (Active ("Story List"));
		Assert.True (Active ("Modes") && Active ("Endless Button") && Active ("Challenge Button") && Active ("Endless Lock"));
		Act ("click BackButtonClick");
		Assert.Equal ("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void BackFromTheChallengeListKeepsTheEndlessLockOffAfterUnlockAll ()
	{
		Act ("pref UnlockAll 1", "load LevelSelectionScroll", "click ChallengingLevelsClick", "click BackButtonClick");
		Assert.False (Active ("Challenge List"));
		Assert.True (Active ("Modes"));
		Assert.False (Active ("Endless Lock"));
	}

	[Fact]
	public void UnpaidUnlockAllIsCanceled ()
	{
		Act ("load LevelSelectionScroll", "click UnlockAllLevelsButton");
		Assert.True (Logged ("Unlock All(Levels) InApp Canceled"));
		Assert.False (Logged ("Remove Ads InApp Canceled"));
		Assert.Equal (0, PlayerPrefs.GetInt ("UnlockAll"));
		Assert.True (Active ("Unlock All Button"));
	}

	[Fact]
	public void PaidUnlockAllReloadsWithEveryLevelUnlocked ()
	{
		Act ("load LevelSelectionScroll");
		// answerPaid is set after the scene loads and before the purchase. Engine.Reset turns it
		// off again for the next test.
		GSSInAppPurchases.answerPaid = true;
		// The story list is opened after the purchase so the state of the tenth lock can be seen.
		Act ("click UnlockAllLevelsButton", "click AllLevels");
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockAll"));
		Assert.Equal (10, PlayerPrefs.GetInt ("Levels Unlocked"));
		Assert.False (Active ("Unlock All Button"));
		Assert.False (Active ("Levels Lock 10"));
	}

	[Fact]
	public void EndlessDialogOpensClosesAndPlays ()
	{
		Act ("load LevelSelectionScroll", "click endlessDialougDisplay");
		Assert.True (Active ("Endless Dialog"));
		Act ("click endlessDialougDisplayOK");
		Assert.False (Active ("Endless Dialog"));
		Act ("click endlessLevel");
		Assert.Equal ("Endless_Level", Engine.SceneName);
	}

	[Fact]
	public void EndlessLockOpensAtFourStoryLevels ()
	{
		Act ("pref Levels Unlocked 3", "load LevelSelectionScroll");
		Assert.True (Active ("Endless Lock"));
		// No reload happens here. The frames that run after the pref action are enough to turn the
		// lock off once 4 levels are unlocked.
		Act ("pref Levels Unlocked 4");
		Assert.False (Active ("Endless Lock"));
	}

	[Fact]
	public void BackKeyAsksForTheExitAdUnlessAdsAreRemoved ()
	{
		// A key press is seen only in the frames of its own action, because Frame clears it, so
		// each Escape is judged by the RMAds value set just before it.
		Act ("load LevelSelectionScroll", "pref RMAds 1", "key Escape");
		Assert.False (Logged ("exit interstitial requested"));
		Act ("pref RMAds 0", "key Escape");
		Assert.True (Logged ("exit interstitial requested"));
	}

	[Fact]
	public void PlayShowsTheObjective ()
	{
		OpenList ("AllLevels", 1);
		Act ("click LevelButtonClick 1");
		Assert.Equal ("Pick up the Tourist and Drop him to the next stop", TextOf ("Objective"));
	}

	[Fact]
	public void StoryDayLevelIsBrightWithoutHeadlights ()
	{
		OpenList ("AllLevels", 1);
		Act ("click LevelButtonClick 1");
		// Story level 1 is a day level: the Day Sky material, ambient 0.9 in every channel and a
		// gray sun.
		Assert.Equal ("Day Sky", RenderSettings.skybox.name);
		Assert.Equal (new Color (0.9f, 0.9f, 0.9f, 0.9f), RenderSettings.ambientLight);
		Assert.Equal (Color.gray, Get ("Sun").GetComponent<Light> ().color);
		Assert.False (Active ("Headlights") || Active ("Rain"));
	}

	[Fact]
	public void ChallengeNightLevelShowsTheHeadlightButtonAfterTwoSeconds ()
	{
		// Setting temp to 2 directly stands for having come through the challenge list. Selected
		// Level 7 gives a night scene with a blue sun.
		LevelSelectionScript.temp = 2;
		Act ("pref Selected Level 7", "load Level 1");
		Assert.Equal ("Night Sky", RenderSettings.skybox.name);
		Assert.Equal (Color.blue, Get ("Sun").GetComponent<Light> ().color);
		Assert.True (Active ("Headlights"));
		// 1.9 s is 114 frames, just short of two seconds. 0.2 s adds 12 frames, 126 in all, which
		// passes the two-second mark.
		Act ("wait 1.9");
		Assert.False (Active ("Headlight Button"));
		Act ("wait 0.2");
		Assert.True (Active ("Headlight Button"));
	}

	[Fact]
	public void RainyLevelHasRainAndHeadlights ()
	{
		OpenList ("AllLevels", 3);
		Act ("click LevelButtonClick 3");
		// Story level 3 is rainy: ambient (0.3, 0.3, 0.2, 0.75), with both rain and headlights on.
		Assert.Equal (new Color (0.3f, 0.3f, 0.2f, 0.75f), RenderSettings.ambientLight);
		Assert.True (Active ("Rain") && Active ("Headlights"));
	}

	[Fact]
	public void NewBusPopUpShowsOnTheFirstDaytimeVisitOfLevelFourOnly ()
	{
		OpenList ("AllLevels", 4);
		Act ("click LevelButtonClick 4", "wait 2.1");
		Assert.True (Active ("New Bus Pop-up"));
		// The visited flag set on the first visit is what keeps the pop-up away when the level is
		// loaded again.
		Assert.Equal (1, PlayerPrefs.GetInt ("visited"));
		Act ("load Level 1", "wait 2.1");
		Assert.False (Active ("New Bus Pop-up"));
	}

	[Fact]
	public void NewLevelsPopUpShowsOnTheFirstDaytimeVisitOfLevelFive ()
	{
		OpenList ("AllLevels", 5);
		Act ("click LevelButtonClick 5", "wait 2.1");
		Assert.True (Active ("New Levels Pop-up"));
		Assert.Equal (1, PlayerPrefs.GetInt ("visited2"));
	}

	[Fact]
	public void FallenStillCarFailsAfterFiveSeconds ()
	{
		OpenList ("AllLevels", 1);
		// The bus is set at height 20 with speed 0. In 4.9 s, which is 294 frames, the camera has
		// risen above its start of 40 but the fail panel is still off; 0.2 s more gives 306
		// frames, past five seconds.
		Act ("click LevelButtonClick 1", "place Bus 20 0", "wait 4.9");
		Assert.True (Get ("Main Camera").transform.position.y > 40);
		Assert.False (Active ("GameFail"));
		Act ("wait 0.2");
		Assert.True (Active ("GameFail"));
	}

	[Fact]
	public void AMoveResetsTheStillCount ()
	{
		OpenList ("AllLevels", 1);
		// A speed of 5 during one action's frames breaks the still spell, so each stretch of 3 s
		// stays under five seconds.
		Act ("click LevelButtonClick 1", "place Bus 20 0", "wait 3", "place Bus 20 5", "place Bus 20 0", "wait 3");
		Assert.False (Active ("GameFail"));
	}

	[Fact]
	public void PassengerTriggerLogsTheCollider ()
	{
		// The door's script receives the passenger's Collider through OnTriggerEnter and logs that
		// object's name.
		Act ("load Level 1", "trigger BusDoor Passenger");
		Assert.True (Logged ("collided with : Passenger"));
	}

	[Fact]
	public void CompletingALevelUnlocksTheNextAwardsPointsAndPauses ()
	{
		// XP starts at 12000, so the "13,000" checked below means winning level 1 adds 1000.
		Act ("pref XP 12000");
		OpenList ("AllLevels", 1);
		// The bus is given a speed of 8 before the win, so a speed of 0 afterwards shows that
		// ResetValues reached BusScript.
		Act ("click LevelButtonClick 1", "place Bus 50 8", "show GameComplete");
		Assert.False (Active ("Item 1") || Active ("Item 2"));
		Assert.True (Logged ("interstitial 2 requested"));
		Assert.Equal (0, PlayerPrefs.GetInt ("GateExit"));
		Assert.Equal ("Pick up the Tourist and Drop him to the next stop", TextOf ("Complete Objective"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Levels Unlocked"));
		Assert.Equal ("13,000", TextOf ("XP"));
		// A win leaves a time scale of 0.000001; the fail test below expects 0.00001.
		Assert.Equal (0.000001f, Time.timeScale);
		Assert.False (Active ("Rate Us Dialog"));
		Assert.Equal (0, Get ("Bus").GetComponent<Rigidbody> ().velocity.magnitude);
		Assert.False (Logged ("no receiver"));
	}

	[Fact]
	public void ReplayingAnEarlierLevelUnlocksNothingAndAdsCanBeRemoved ()
	{
		OpenList ("AllLevels", 4);
		// With 4 levels unlocked, winning level 2 leaves the count at 4, and RMAds 1 means no win
		// interstitial is requested.
		Act ("pref RMAds 1", "click LevelButtonClick 2", "show GameComplete");
		Assert.Equal (4, PlayerPrefs.GetInt ("Levels Unlocked"));
		Assert.False (Logged ("interstitial 2 requested"));
	}

	[Fact]
	public void LevelThreeAsksForARating ()
	{
		Complete (3);
		Assert.True (Active ("Rate Us Dialog"));
	}

	[Fact]
	public void NextPlaysTheFollowingStoryLevel ()
	{
		Complete (3);
		// Next after level 3 selects level 4, loads it fresh with time scale 1 again, and shows
		// level 4's objective.
		Act ("click NextButtonClick");
		Assert.Equal (4, PlayerPrefs.GetInt ("Selected Level"));
		Assert.Equal ("Level 1", Engine.SceneName);
		Assert.Equal ("Pick tourist and drop them to the check point", TextOf ("Objective"));
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("GameComplete"));
	}

	[Fact]
	public void NextMovesTheChallengeFlagOnOrDoesNothingWithoutOne ()
	{
		LevelSelectionScript.temp = 2;
		// Without any LevelN flag set, Next in challenge mode changes nothing: the panel stays up
		// and Objective keeps GetString's default "".
		Act ("pref Selected Level 2", "load Level 1", "show GameComplete", "click NextButtonClick");
		Assert.Equal ("Level 1", Engine.SceneName);
		Assert.True (Active ("GameComplete"));
		Assert.Equal ("", PlayerPrefs.GetString ("Objective"));
		// With Level2 set, Next moves the flag to Level3 and selects challenge level 3 under both
		// keys.
		Act ("pref Level2 1", "click NextButtonClick");
		Assert.Equal (new[] { 3, 3 }, new[] { "Selected Level", "Selected Level2" }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.Equal (new[] { 0, 0, 1 }, new[] { "Level1", "Level2", "Level3" }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.False (Active ("GameComplete"));
		Assert.Equal ("Pick up the tourist and drop them to the hill top", TextOf ("Objective"));
	}

	[Fact]
	public void NextAfterTheLastStoryLevelOpensLevelSelection ()
	{
		// Level 10 is the last story level, so Next returns to the selection scene and Selected
		// Level stays 10.
		Complete (10);
		Act ("click NextButtonClick");
		Assert.Equal ("LevelSelectionScroll", Engine.SceneName);
		Assert.Equal (10, PlayerPrefs.GetInt ("Selected Level"));
	}

	[Fact]
	public void FailingALevelShowsTheObjectiveAndPauses ()
	{
		OpenList ("AllLevels", 1);
		// GateExit is set to 1 before the failure so the test can see the fail screen reset it to
		// 0.
		Act ("click LevelButtonClick 1", "pref GateExit 1", "show GameFail");
		Assert.True (Logged ("interstitial 2 requested"));
		Assert.Equal (0, PlayerPrefs.GetInt ("GateExit"));
		Assert.Equal ("Pick up the Tourist and Drop him to the next stop", TextOf ("Fail Objective"));
		Assert.Equal (0.00001f, Time.timeScale);
	}

	[Fact]
	public void ResultScreenButtonsRestartOrGoToTheMainMenu ()
	{
		// Restart reloads Level 1, where GameFail is built inactive again, and time scale goes
		// back to 1. GameComplete is then shown in that fresh scene.
		Act ("load Level 1", "show GameFail", "click RestartButtonClick");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("GameFail"));
		Act ("show GameComplete", "click MainMenuButtonClick");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("MainMenu", Engine.SceneName);
	}
}
