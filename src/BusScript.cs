using UnityEngine;

/// <summary>
/// Brings the bus to rest on GameCompleteScript's "ResetValues" when a level is won.
/// </summary>
public class BusScript : MonoBehaviour {

	void ResetValues () {
		rigidbody.velocity = new Vector3 (0, 0, 0);
	}
}
