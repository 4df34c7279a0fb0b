/*
 * Copies the current level's Objective, written by GetLevelData, into the gameplay text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour {
	public Text objText;

	void Start () {
		objText.text = PlayerPrefs.GetString("Objective");
	}

	void OnApplicationQuit(){
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
}
