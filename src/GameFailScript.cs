/*
 * Runs the level-failed panel. On start it may request an interstitial ad, clears GateExit, shows
 * the stored objective and almost stops game time. Its buttons restore time, then either go to the
 * main menu through the Loading scene or reload the current scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameFailScript : MonoBehaviour {
	public Text objText;
	public bool displayAdsOnce = false;
	public GameObject dialog;

	void Awake () {
	}
	
	void Start () {
		if (PlayerPrefs.GetInt ("RMAds", 0) != 1){
			ShowAds();
		}
		PlayerPrefs.SetInt ("GateExit",0);

		objText.text = PlayerPrefs.GetString("Objective");

		// timeScale is global, so both buttons reset it to 1 before leaving.
		Time.timeScale = 0.00001f;

	}
	
	public void MainMenuButtonClick(){
		Time.timeScale = 1;
		transform.root.audio.Play();
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel("Loading");
	}
	
	public void RestartButtonClick(){
		Time.timeScale = 1;
		transform.root.audio.Play();
		Application.LoadLevel(Application.loadedLevel);
	}
	IEnumerator wait(){
		yield return new WaitForSeconds(0.2f);
		dialog.SetActive (true);
	}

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
