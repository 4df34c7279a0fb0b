/*
 * Drives the level selection screen for two modes, story levels (temp 1) and challenge levels
 * (temp 2), each with its own unlocked count in PlayerPrefs. Choosing a mode shows its grid and
 * removes the lock overlays up to that mode's count. Tapping an unlocked level stores the choice,
 * fills the per-level mission data through GetLevelData and routes through the Loading scene. The
 * static temp and GetLevelData are also read by the complete screen. An unlock-all purchase sets
 * UnlockAll, which forces all ten story levels open.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases
{
		/// <summary>
		/// Story and challenge unlocked counts, loaded in Start from Levels Unlocked and Levels
		/// Unlocked2, each with default 1.
		/// </summary>
		private int totalUnlockedLevels, totalUnlockedLevels2;
		public GameObject watchAdsButton;
		public Transform objectiveDialogs;
		private int selectedLevel, selectedLevel2;
		public GameObject UnlockAll;
		public GSSInAppPurchases gssInApp;
		public GameObject endlessLevelObject;
		public GameObject endlessLevelLockedObject;
		public GameObject LevelsObject, allLevelsObject, allLevelsObject2, ChallengingLevels, endlessDialoug;
		public static int Level_Number;

		/// <summary>
		/// missionObjectives, busStops, passengers and time are parallel tables of ten entries,
		/// indexed by level minus 1; level 6, for example, has 3 stops, 6 passengers and 305.
		/// </summary>
		private static string[] missionObjectives = {
		"Pick up the Tourist and Drop him to the next stop",
		"Pick up Tourists and Drop them to the check post",
		"Pick up the tourist and drop them to the hill top",
		"Pick tourist and drop them to the check point",
		"Pick up tourists and Drop them to the check post",
		"Pick the tourist up and go to the hill top",
		"Pick up tourists and Drop them to the check post",
		"Pick up tourist and Drop them to the next stop",
		"Pick up the tourist to the hill top",
		"Pick up tourist and Drop them to the check post",};
		private static int[] busStops = {1, 1, 2, 1, 1, 3, 1, 4, 2, 5};
		private static int[] passengers = {1, 2, 4, 3, 1, 6, 3, 7, 5, 11};
		private static int[] time = {300, 300, 320, 320, 380, 305, 320, 320, 310, 280};
		/// <summary>
		/// Mode shared with the complete screen: 0 before a mode is chosen, 1 for story, 2 for
		/// challenge. LevelButtonClick ignores taps while it is 0.
		/// </summary>
		public static int temp = 0;

		void Awake ()
		{
		
		}


		public void endlessLevel ()
		{
				// Removes the object tagged Music, then loads Endless_Level directly rather than
				// through the Loading scene.
				Destroy (GameObject.FindGameObjectWithTag ("Music"));
				Application.LoadLevel ("Endless_Level");
		}

		public void endlessDialougDisplay ()
		{
				endlessDialoug.SetActive (true);
		}

		public void endlessDialougDisplayOK ()
		{
				endlessDialoug.SetActive (false);
		}

		public void AllLevels ()
		{
				temp = 1;
				allLevelsObject.SetActive (true);
				endlessLevelObject.SetActive (false);
				LevelsObject.SetActive (false);
				ChallengingLevels.SetActive (false);
				endlessLevelLockedObject.SetActive (false);
				CheckUnlockedLevels ();
		}

		public void ChallengingLevelsClick ()
		{
				temp = 2;
				allLevelsObject2.SetActive (true);
				endlessLevelObject.SetActive (false);
				LevelsObject.SetActive (false);
				ChallengingLevels.SetActive (false);
				endlessLevelLockedObject.SetActive (false);
				CheckUnlockedLevels2 ();
		}

		void Start ()
		{
				// The challenge count is read whatever UnlockAll holds; the purchase only changes
				// the story count.
				totalUnlockedLevels2 = PlayerPrefs.GetInt ("Levels Unlocked2", 1);
				if (PlayerPrefs.GetInt ("UnlockAll", 0) == 1) {
						UnlockAll.SetActive (false);
						endlessLevelLockedObject.SetActive (false);
						// Also persists 10, so later reads of Levels Unlocked, such as the endless
						// check in Update, see every level open.
						totalUnlockedLevels = 10;
						PlayerPrefs.SetInt ("Levels Unlocked", 10);
				} else {
						totalUnlockedLevels = PlayerPrefs.GetInt ("Levels Unlocked", 1);
						CheckUnlockedLevels ();
				}
		}

		public void UnlockAllLevelsButton ()
		{
				handlerIAPItem ("com.example.touristbusoffroad.unlockall");
		}

		public void PurchaseSuccessful (string Id)
		{
				// Only the unlock-all id is handled. Reloading this scene reruns Start, which then
				// takes the UnlockAll branch.
				if (Id == "com.example.touristbusoffroad.unlockall") {
						PlayerPrefs.SetInt ("UnlockAll", 1);
						UnlockAll.SetActive (false);
			
						Application.LoadLevel ("LevelSelectionScroll");
				}
		}

		public void handlerIAPItem (string id)
		{
				GSSInAppPurchases.PurchaseItem (id, this);
		}

		void Update ()
		{ 
				// Checked every frame. Escape, which is also the Android back key, requests the
				// exit ad unless RMAds is 1.
				if (Input.GetKeyDown (KeyCode.Escape) && PlayerPrefs.GetInt ("RMAds", 0) != 1) {
						Debug.Log ("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
						ConsoliGSSUtills.showExitAd ();
				}

				// Endless mode opens once four story levels are unlocked; polling here hides the
				// lock as soon as the count allows it.
				if (PlayerPrefs.GetInt ("Levels Unlocked") >= 4) {
						endlessLevelLockedObject.SetActive (false);
				}
		}

		/// <summary>
		/// Level button i+1 is child i of Levels, and its first child is what gets hidden here.
		/// Child 0, level 1, is never touched; with 3 unlocked, children 1 and 2 lose their locks.
		/// GameObject.Find only finds active objects, so AllLevels activates the grid before
		/// calling this.
		/// </summary>
		void CheckUnlockedLevels ()
		{
				// Turn off the locks for unlocked levels
				GameObject levels = GameObject.Find ("Levels");
				for (int i = 1; i < 10; i++) {
						if (i < totalUnlockedLevels) { 
								Transform trans = levels.transform.GetChild (i);
								print ("Level trans : " + trans);
								trans.GetChild (0).gameObject.SetActive (false);
						}
				}
		}

		/// <summary>
		/// Same as CheckUnlockedLevels, but for the Levels2 grid and the challenge count.
		/// </summary>
		void CheckUnlockedLevels2 ()
		{
				// Turn off the locks for unlocked levels
				GameObject levels = GameObject.Find ("Levels2");
				for (int i = 1; i < 10; i++) {
						if (i < totalUnlockedLevels2) { 
								Transform trans = levels.transform.GetChild (i);
								print ("Level trans : " + trans);
								trans.GetChild (0).gameObject.SetActive (false);
						}
				}
		}

		/// <summary>
		/// Tweens each of the ten buttons of the current mode's grid to a row height over 0.4 s in
		/// local space: buttons 0-3 to y 144, 4-7 to -23 and 8-9 to -185. FindChild searches only
		/// the direct children of this object.
		/// </summary>
		void ButtonsAnimation ()
		{
				if (temp == 1) {
						Transform levels = transform.FindChild ("Levels");
						for (int i = 0; i < 10; i++) {
								float _y = 144;
								if (i <= 3) {
										_y = 144;
								} else if (i <= 7) {
										_y = -23;
								} else {
										_y = -185;
								}
				
								iTween.MoveTo (levels.GetChild (i).gameObject, iTween.Hash ("y", _y, "time", 0.4f, "islocal", true
														));
						}
				} else if (temp == 2) {
						Transform levels = transform.FindChild ("Levels2");
						for (int i = 0; i < 10; i++) {
								float _y = 144;
								if (i <= 3) {
										_y = 144;
								} else if (i <= 7) {
										_y = -23;
								} else {
										_y = -185;
								}
				
								iTween.MoveTo (levels.GetChild (i).gameObject, iTween.Hash ("y", _y, "time", 0.4f, "islocal", true
														));
						}
				}
		}
	
		public void WatchAdButtonClick ()
		{	
		}
	
		/// <summary>
		/// Closes whichever grid is open and restores the mode choice; with neither grid open, it
		/// loads MainMenu. The endless lock is shown again only while fewer than four story levels
		/// are unlocked and UnlockAll is 0.
		/// </summary>
		public void BackButtonClick ()
		{

				audio.Play ();
				ChallengingLevels.SetActive (true);
				if (allLevelsObject.activeSelf) {
						allLevelsObject.SetActive (false);
						endlessLevelObject.SetActive (true);
						LevelsObject.SetActive (true);
						if (PlayerPrefs.GetInt ("Levels Unlocked") < 4) {
								if (PlayerPrefs.GetInt ("UnlockAll") == 1) {
										endlessLevelLockedObject.SetActive (false);
								} else if (PlayerPrefs.GetInt ("UnlockAll") == 0) {
										endlessLevelLockedObject.SetActive (true);
								}
						}
				} else if (allLevelsObject2.activeSelf) {
						allLevelsObject2.SetActive (false);
						endlessLevelObject.SetActive (true);
						LevelsObject.SetActive (true);
						if (PlayerPrefs.GetInt ("Levels Unlocked") < 4) {
								if (PlayerPrefs.GetInt ("UnlockAll") == 1) {
										endlessLevelLockedObject.SetActive (false);
								} else if (PlayerPrefs.GetInt ("UnlockAll") == 0) {
										endlessLevelLockedObject.SetActive (true);
								}
						}
				} else {
						Application.LoadLevel ("MainMenu");
				}
		}
	
		public void LevelButtonClick (int levelNum)
		{
				if (temp == 1 || temp == 2) {
						audio.Play ();

						// Locked levels ignore the tap after the click sound plays.
						if (levelNum > (temp == 1 ? totalUnlockedLevels : totalUnlockedLevels2)) {
								return;
						}

						selectedLevel = levelNum;
						Level_Number = levelNum;
						// Written in both modes, so GetLevelData and the complete screen read the
						// same key whichever mode is active.
						PlayerPrefs.SetInt ("Selected Level", levelNum);
						if (temp == 2) {
								// A challenge level also raises its own "LevelN" flag, which the
								// complete screen's Next reads.
								selectedLevel2 = levelNum;
								PlayerPrefs.SetInt ("Selected Level2", levelNum);
								for (int i = 1; i <= 10; i++) {
										// Example: tapping challenge level 4 leaves Level4 at 1
										// and the nine other flags at 0.
										PlayerPrefs.SetInt ("Level" + i, i == levelNum ? 1 : 0);
								}
						}
						GetLevelData ();
				
						Destroy (GameObject.FindGameObjectWithTag ("Music"));
						GameConstants.sceneToLoad = "Level 1";
						Application.LoadLevel ("Loading");
				}
		}

		/// <summary>
		/// Fills the per-level keys from the tables for Selected Level, which must be between 1 and
		/// 10. A missing key defaults to 1 and is written back. Level 3 stores index 2: 2 stops, 4
		/// passengers and 320.
		/// </summary>
		public static void GetLevelData ()
		{
				int selectedLevel = PlayerPrefs.GetInt ("Selected Level", 1);
				PlayerPrefs.SetInt ("Selected Level", selectedLevel);

				PlayerPrefs.SetString ("Objective", missionObjectives [selectedLevel - 1]);
				PlayerPrefs.SetInt ("Bus Stops Count", busStops [selectedLevel - 1]);
				PlayerPrefs.SetInt ("Passengers Count", passengers [selectedLevel - 1]);
				PlayerPrefs.SetInt ("Level Time", time [selectedLevel - 1]);
		}	
	
		public void PurchaseCanceled (string Id)
		{
				// Only logs. SKUS must hold at least two entries, whose IDs are compared against
				// the canceled id.
				if (gssInApp.SKUS [0].ID.Equals (Id)) {
						Debug.Log ("######################## Remove Ads InApp Canceled ###########################");
				}
				if (gssInApp.SKUS [1].ID.Equals (Id)) {
						Debug.Log ("######################## Unlock All(Levels) InApp Canceled ###########################");		
				}
		}

		public void incentivizeUsers ()
		{
		}

		void OnApplicationPause (bool pause)
		{
		}

		void OnApplicationResume ()
		{
		}

		void OnApplicationQuit ()
		{
		}
}
