/*
 * Runs the level-complete panel. On start it may request an interstitial ad and records progress
 * in PlayerPrefs: it unlocks the next story or challenge level and adds 1000 XP. It then tells the
 * Bus object to reset and nearly stops game time. Its buttons restore time and leave the panel.
 * Next advances within the mode held in LevelSelectionScript.temp, refreshes level data through
 * LevelSelectionScript.GetLevelData and routes through the Loading scene by setting
 * GameConstants.sceneToLoad. Main Menu takes that same route to MainMenu, and Restart reloads the
 * current scene directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour {
	public Text objText;
	public Text xpText;
	/// <summary>
	/// Each entry is deactivated whenever this component is enabled, so the items start hidden
	/// every time the panel appears.
	/// </summary>
	public GameObject[] Items;
	/// <summary>
	/// Toggled only by the challenge-mode branches of NextButtonClick, where each branch shows
	/// Lev_1 plus one other and hides the rest.
	/// </summary>
	public GameObject Lev_1, Lev_2, Lev_3, Lev_4,Lev_5, Lev_6, Lev_7, Lev_8, Lev_9, Lev_10;
	public GameObject rateUsDialog;
	/// <summary>
	/// Guards ShowAds so one panel instance requests at most one interstitial; because it is
	/// public, a value of true set in the Inspector suppresses the request entirely.
	/// </summary>
	public bool displayAdsOnce = false ;

	void OnEnable(){
		for (int i = 0; i < Items.Length; i++) {
			Items[i].SetActive (false);
		}
	}

	void Start () {
		// A stored RMAds value of 1 skips the ad request; any other value, including the
		// missing-key default 0, asks for one.
		if (PlayerPrefs.GetInt ("RMAds", 0) != 1){
			ShowAds();
		}

		PlayerPrefs.SetInt ("GateExit",0);

		objText.text = PlayerPrefs.GetString("Objective");
		
		// Unlocks the next story level only when the furthest one is finished. With Selected Level
		// 3 and Levels Unlocked 3, 4 > 3 raises the count to 4. Replaying level 2 then gives 3 >
		// 4, so nothing changes, and finishing level 10 never unlocks an eleventh.
		if (PlayerPrefs.GetInt("Selected Level") < 10 &&
			PlayerPrefs.GetInt ("Selected Level") + 1 >  PlayerPrefs.GetInt ("Levels Unlocked")) {
			PlayerPrefs.SetInt ("Levels Unlocked" , PlayerPrefs.GetInt ("Levels Unlocked", 1) + 1);
		}
		// Same rule for the challenge track, read from Selected Level2 and Levels Unlocked2, so
		// the two unlock counts advance independently.
		if (PlayerPrefs.GetInt("Selected Level2") < 10 &&
		    PlayerPrefs.GetInt ("Selected Level2") + 1 >  PlayerPrefs.GetInt ("Levels Unlocked2")) {
			PlayerPrefs.SetInt ("Levels Unlocked2" , PlayerPrefs.GetInt ("Levels Unlocked2", 1) + 1);
		}
		// Adds 1000 XP per completion. The n0 format prints group separators and no decimals, so
		// 12500 shows as 12,500 under an English culture.
		PlayerPrefs.SetInt ("XP" , PlayerPrefs.GetInt ("XP")+1000);
		xpText.text = PlayerPrefs.GetInt ("XP", 0).ToString ("n0");
		// FindGameObjectWithTag returns null when no object carries the Bus tag, so the gameplay
		// scene must contain one for this message to be sent.
		GameObject.FindGameObjectWithTag ("Bus").SendMessage ("ResetValues");
		// Nearly freezes scaled time behind the panel. timeScale is global and survives scene
		// loads, which is why each button sets it back to 1 before leaving.
		Time.timeScale = 0.000001f;

		// Selected Level is written in both modes, so completing level 3 in either mode opens the
		// rating dialog.
		if(PlayerPrefs.GetInt("Selected Level")==3){
			rateUsDialog.SetActive(true);
		}

	}

	/// <summary>
	/// Story mode (temp 1) steps "Selected Level" forward by one and reloads through the loading
	/// scene. Challenge mode (temp 2) finds the one "LevelN" flag set to 1, clears the flags below
	/// it, sets flag N+1 and the matching selected levels; with no flag set it does nothing.
	/// </summary>
	public void NextButtonClick () {
		if (LevelSelectionScript.temp == 1) {
			// Plays the click sound from the AudioSource on this panel's root object.
			transform.root.audio.Play ();
			// A static, so the value outlives the scene change that follows.
			GameConstants.wasInGamePlay = true;
			Time.timeScale = 1;

			// After level 10, Next goes back to level selection.
			if (PlayerPrefs.GetInt ("Selected Level") < 10) {
				PlayerPrefs.SetInt ("Selected Level", PlayerPrefs.GetInt ("Selected Level")+1);
			} else {
				// Leaves with Selected Level still 10, loading the selection scene directly
				// without refreshing level data or setting sceneToLoad.
				Application.LoadLevel ("LevelSelectionScroll");
				return;
			}
			// Rewrites Objective, Bus Stops Count, Passengers Count and Level Time for the new
			// Selected Level; moving to level 4, for example, stores 1 stop, 3 passengers and 320.
			LevelSelectionScript.GetLevelData ();

			// Every level is opened through this one scene name; the per-level values come from
			// the PlayerPrefs keys GetLevelData just wrote.
			GameConstants.sceneToLoad = "Level 1";
			Application.LoadLevel ("Loading");
		} 
		else if (LevelSelectionScript.temp == 2) {
			GameConstants.wasInGamePlay = true;
			Time.timeScale = 1;

			// The LevelN flags are tested from 1 upward, and the first one equal to 1 decides the
			// step, so the lowest set flag wins; LevelButtonClick leaves exactly one of them set.
			if(PlayerPrefs.GetInt("Level1")==1){
				PlayerPrefs.SetInt("Selected Level",2);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",1);

				// This branch shows Lev_1 and Lev_2, the later branches show Lev_1 and Lev_3
				// instead, and every branch hides the remaining ones.
				Lev_1.SetActive(true);
				Lev_2.SetActive(true);
				Lev_3.SetActive(false);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level2")==1){
				PlayerPrefs.SetInt("Selected Level",3);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level3")==1){
				PlayerPrefs.SetInt("Selected Level",4);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level4")==1){
				PlayerPrefs.SetInt("Selected Level",5);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",0);
				PlayerPrefs.SetInt("Level5",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);
				
				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level5")==1){
				PlayerPrefs.SetInt("Selected Level",6);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",0);
				PlayerPrefs.SetInt("Level5",0);
				PlayerPrefs.SetInt("Level6",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level6")==1){
				PlayerPrefs.SetInt("Selected Level",7);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",0);
				PlayerPrefs.SetInt("Level5",0);
				PlayerPrefs.SetInt("Level6",0);
				PlayerPrefs.SetInt("Level7",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}

			else if(PlayerPrefs.GetInt("Level7")==1){
				PlayerPrefs.SetInt("Selected Level",8);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",0);
				PlayerPrefs.SetInt("Level5",0);
				PlayerPrefs.SetInt("Level6",0);
				PlayerPrefs.SetInt("Level7",0);
				PlayerPrefs.SetInt("Level8",1);
				
				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level8")==1){
				PlayerPrefs.SetInt("Selected Level",9);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",0);
				PlayerPrefs.SetInt("Level5",0);
				PlayerPrefs.SetInt("Level6",0);
				PlayerPrefs.SetInt("Level7",0);
				PlayerPrefs.SetInt("Level8",0);
				PlayerPrefs.SetInt("Level9",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level9")==1){
				PlayerPrefs.SetInt("Selected Level",10);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",0);
				PlayerPrefs.SetInt("Level5",0);
				PlayerPrefs.SetInt("Level6",0);
				PlayerPrefs.SetInt("Level7",0);
				PlayerPrefs.SetInt("Level8",0);
				PlayerPrefs.SetInt("Level9",0);
				PlayerPrefs.SetInt("Level10",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);

				GameConstants.sceneToLoad = "Level 1";
				Application.LoadLevel ("Loading");
			}
			else if(PlayerPrefs.GetInt("Level10")==1){
				// At the last challenge level the flags stay on level 10, and the Loading scene is
				// sent to MainMenu instead of to another level.
				PlayerPrefs.SetInt("Selected Level",10);
				PlayerPrefs.SetInt("Level1",0);
				PlayerPrefs.SetInt("Level2",0);
				PlayerPrefs.SetInt("Level3",0);
				PlayerPrefs.SetInt("Level4",0);
				PlayerPrefs.SetInt("Level5",0);
				PlayerPrefs.SetInt("Level6",0);
				PlayerPrefs.SetInt("Level7",0);
				PlayerPrefs.SetInt("Level8",0);
				PlayerPrefs.SetInt("Level9",0);
				PlayerPrefs.SetInt("Level10",1);

				Lev_1.SetActive(true);
				Lev_2.SetActive(false);
				Lev_3.SetActive(true);
				Lev_4.SetActive(false);
				Lev_5.SetActive(false);
				Lev_6.SetActive(false);
				Lev_7.SetActive(false);
				Lev_8.SetActive(false);
				Lev_9.SetActive(false);
				Lev_10.SetActive(false);
				
				GameConstants.sceneToLoad = "MainMenu";
				Application.LoadLevel ("Loading");
			}
			else {
				// With no LevelN flag set, nothing is written or loaded, and time stays at 1
				// because it was already restored above.
				return;
			}
			// Runs after the chosen branch's LoadLevel call returns. Example: Level4 was 1, so
			// Selected Level became 5, Selected Level2 now copies 5, and GetLevelData stores the
			// index 4 data: 1 stop, 1 passenger and 380.
			PlayerPrefs.SetInt ("Selected Level2", PlayerPrefs.GetInt ("Selected Level"));
			LevelSelectionScript.GetLevelData ();
		}
	}
	
	/// <summary>
	/// Restores time and reaches the main menu through the Loading scene, the same route level
	/// selection uses.
	/// </summary>
	public void MainMenuButtonClick(){
		Time.timeScale = 1;
		transform.root.audio.Play();
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel("Loading");
	}

	public void RestartButtonClick(){
		Time.timeScale = 1;
		transform.root.audio.Play();
		// Reloads the current scene by index directly. Selected Level and the level data in
		// PlayerPrefs are unchanged, so the same level plays again.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Does nothing after the first call on this instance; otherwise it sets ChartBoastPart to 1
	/// and calls ConsoliGSSUtills.showAd with 2.
	/// </summary>
	public void ShowAds()
	{
		if (displayAdsOnce == false) {
			displayAdsOnce = true;
			PlayerPrefs.SetInt("ChartBoastPart",1);
			Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
			ConsoliGSSUtills.showAd(2);
		}
	}
}
