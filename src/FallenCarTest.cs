using UnityEngine;

public class FallenCarTest : MonoBehaviour
{

		/**
		 * This class imposes some rules on the car, if it has been fallen
		 * 1. While fallen, the main camera is told to increment its height every frame
		 * 2. If the car has been fallen and still for FallenMaximumStillDuration, time in seconds,
		 * the game over dialog is shown
		 * 
		 * Note: The car is considered fallen if its height is below 30 units.
		 */   
		
		public float FallenMaximumStillDuration = 5.0f;
		/// <summary>
		/// Reset to zero on every frame the car is not both fallen and still, so the stillness must
		/// be unbroken.
		/// </summary>
		public float FallenCurrentStillDuration;
		public GameObject gameOverDialog;
		
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
		bool isStill = false;
		// Below 30 units of height counts as fallen; the camera is found by name every frame and
		// must be named "Main Camera".
		if(transform.position.y < 30.0f) {
            GameObject.Find ("Main Camera").SendMessage("IncrementHeight");


        // If the car is still
        if(this.rigidbody.velocity.magnitude < 1.0f) {
				isStill = true;
				FallenCurrentStillDuration += Time.deltaTime;
		}
			
		}
		
		if(!isStill) {
				FallenCurrentStillDuration = 0.0f;
		}
		
		// With the 5 second default, about 300 still frames at 60 frames per second open the
		// dialog; it stays active afterwards and is set again each frame.
		if(FallenCurrentStillDuration > FallenMaximumStillDuration) {
				gameOverDialog.SetActive (true);
		}
	}
		

}
