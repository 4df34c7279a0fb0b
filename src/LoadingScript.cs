/*
 * Runs in the Loading scene. Start passes the public rectangle values through Utils.getX and
 * Utils.getY, then loads the scene named in GameConstants.sceneToLoad, which callers set just
 * before loading this scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

	private int blockNum = 0;
	public float x;
	public float y;
	public float width;
	public float height;
	private AsyncOperation async = null;
	private float val = 0.1f;

	void Start () {
		x = Utils.getX(x);
		y = Utils.getY(y);
		width = Utils.getX(width);
		height = Utils.getY(height);

		SyncLoadLevel(GameConstants.sceneToLoad);
	}

	void OnGUI () {
	}
	
	public void SyncLoadLevel(string levelName) {
		Application.LoadLevel(levelName);
		Load();
	}

	IEnumerator Load() {
		yield return async;
	}

	IEnumerator replaceScene(){
		yield return new WaitForSeconds(1.5f);
		print("Replace Scene");
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Pulses child blockNum up to 1.4 and back to 1, then moves blockNum through 0, 1, 2 and back
	/// to 0. After half of time, 0.5 s, it starts itself again, so the three blocks pulse in turn.
	/// </summary>
	IEnumerator animateLoadingBlocks(){
		
		float time=1.00f;
		Transform child = transform.GetChild(blockNum);
		
		Hashtable ht = new Hashtable(); 
		ht.Add("x", 1.4); 
		ht.Add("y", 1.4); 
		ht.Add("time", time); 
		ht.Add("easetype", iTween.EaseType.easeInOutBack );		
		
		iTween.ScaleTo(child.gameObject, ht);
		
		iTween.ScaleTo(child.gameObject, iTween.Hash("x" , 1f ,"y" , 1f, "time" , time, "delay" , time/2, "easetype" , iTween.EaseType.easeInOutBack ));
		
		
		if(blockNum == 2){
			blockNum = 0;
		}
		else{
			blockNum ++;
		}
		
		iTween.ScaleTo(child.gameObject, iTween.Hash("x" , 1f ,"y" , 1f, "time" , time, "delay" ,time/2, "easetype" ,iTween.EaseType.easeInOutBack ));
		yield return new WaitForSeconds(time/2);
		StartCoroutine("animateLoadingBlocks");
		
	}
}
