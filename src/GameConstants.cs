/*
 * Static fields shared across scenes; sceneToLoad names the scene that Loading opens.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

	public static string sceneToLoad = "MainMenu";
	public static bool wasInGamePlay= false;
	public static int AdShowTime=0;
	public static int isGameOver=0;
}
