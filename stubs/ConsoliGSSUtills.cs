// Stand-in for the ad service, which is not rebuilt: each call logs which interstitial was
// requested; nothing is shown.
using UnityEngine;

public class ConsoliGSSUtills
{
	public static void showAd (int placement)
	{
		Debug.Log ("Ad stand-in: interstitial " + placement + " requested");
	}

	public static void showExitAd ()
	{
		Debug.Log ("Ad stand-in: exit interstitial requested");
	}
}
