// Stand-in for iTween, the Unity tween asset, which no registry serves: nothing is animated, the
// target scale or local height is set at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		easeInOutBack
	}

	/// <summary>
	/// Builds the arguments from name/value pairs.
	/// </summary>
	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		var scale = target.transform.localScale;
		target.transform.localScale = new Vector3 (Convert.ToSingle (args ["x"] ?? scale.x), Convert.ToSingle (args ["y"] ?? scale.y), scale.z);
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		target.transform.position.y = Convert.ToSingle (args ["y"]);
	}
}
