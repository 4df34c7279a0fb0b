using UnityEngine;

/// <summary>
/// Raises the camera on FallenCarTest's "IncrementHeight", sent every frame the car lies fallen.
/// </summary>
public class CameraScript : MonoBehaviour {
	public float heightStep = 0.1f;

	void IncrementHeight () {
		Vector3 position = transform.position;
		position.y += heightStep;
		transform.position = position;
	}
}
