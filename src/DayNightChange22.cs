/*
 * Sets the scene's skybox, ambient light, main light colour, headlight and rain when the scene
 * starts. The choice depends on the stored "Selected Level" value (1 to 10) and on
 * LevelSelectionScript.temp (1 or 2). Some branches start coroutines that wait two seconds and
 * then show a headlight button or a one-time pop-up. The pop-up coroutines record in PlayerPrefs
 * that their pop-up was shown. A level outside 1 to 10, or a temp other than 1 or 2, matches no
 * branch, so the scene keeps its editor lighting.
 */
using UnityEngine;
using System.Collections;

public class DayNightChange22 : MonoBehaviour {

	/// <summary>
	/// mat1 is used only in the temp 2 branches of levels 1, 4, 7 and 10, always with the dim 0.3
	/// ambient and blue light; every other branch uses mat2.
	/// </summary>
	public Material mat1;
	public Material mat2;
	public Color colors;
	public Light lig;
	public GameObject NewBusPop_up;
	public GameObject NewLevelsPop_up;
	public GameObject rain;
	public GameObject head_light;
	public GameObject HeadLightBtn;

	// Use this for initialization
	void Start () 
	{
		// Each else-if reads PlayerPrefs again. An unset "Selected Level" key returns 0, which
		// matches no case.
		if(PlayerPrefs.GetInt("Selected Level")==1)
		{
			// For level 1, temp 2 gives the dim blue setup with the headlight on and a delayed
			// headlight button. Temp 1 gives the bright grey setup with the headlight off.
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat1;
				RenderSettings.ambientLight= new Color(0.3f,0.3f,0.3f,0.3f);
				lig.color=Color.blue;
				head_light.SetActive(true);
				rain.SetActive(false);
				// The coroutine is started by its string name, so the name must match the method
				// delay exactly or Unity reports an error at runtime instead of at compile time.
				StartCoroutine("delay");
			}
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
		}
		else if(PlayerPrefs.GetInt("Selected Level")==2)
		{
			// Levels 2, 5 and 8 apply the same bright grey setup for both temp values. Level 5
			// adds the one-time pop-up under temp 1.
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight=new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight=new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
		}

		else if(PlayerPrefs.GetInt("Selected Level")==3)
		{
			// Levels 3, 6 and 9 use identical rainy settings for both temp values: the headlight
			// and rain are on, and the ambient colour is (0.3, 0.3, 0.2, 0.75).
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.3f,0.3f,0.2f,0.75f);
				lig.color=Color.gray;
				head_light.SetActive(true);
				rain.SetActive(true);
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.3f,0.3f,0.2f,0.75f);
				lig.color=Color.gray;
				head_light.SetActive(true);
				rain.SetActive(true);
			}
		}
		
		
		else if(PlayerPrefs.GetInt("Selected Level")==4)
		{
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat1;
				RenderSettings.ambientLight= new Color(0.3f,0.3f,0.3f,0.3f);
				lig.color=Color.blue;
				head_light.SetActive(true);
				rain.SetActive(false);
				StartCoroutine("delay");
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
				// The pop-up runs only while "visited" is still 0. delay2 sets it to 1 only after
				// its two-second wait, so leaving the scene sooner means the pop-up appears again
				// next time.
				if(PlayerPrefs.GetInt("visited")==0)
				{
					StartCoroutine("delay2");
				}
			}
		}
		else if(PlayerPrefs.GetInt("Selected Level")==5)
		{
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
				// Works the same way as the level 4 check, but uses the separate "visited2" flag,
				// which delay3 sets.
				if(PlayerPrefs.GetInt("visited2")==0)
				{
					StartCoroutine("delay3");
				}
			}
		}
		else if(PlayerPrefs.GetInt("Selected Level")==6)
		{
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight=new Color(0.3f,0.3f,0.2f,0.75f);
				lig.color=Color.gray;
				head_light.SetActive(true);
				rain.SetActive(true);
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.3f,0.3f,0.2f,0.75f);
				lig.color=Color.gray;
				head_light.SetActive(true);
				rain.SetActive(true);
			}
		}
		
		
		else if(PlayerPrefs.GetInt("Selected Level")==7)
		{
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat1;
				RenderSettings.ambientLight= new Color(0.3f,0.3f,0.3f,0.3f);
				lig.color=Color.blue;
				head_light.SetActive(true);
				rain.SetActive(false);
				StartCoroutine("delay");
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
		}
		else if(PlayerPrefs.GetInt("Selected Level")==8)
		{
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight=new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
		}
		
		else if(PlayerPrefs.GetInt("Selected Level")==9)
		{
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight=new Color(0.3f,0.3f,0.2f,0.75f);
				lig.color=Color.gray;
				head_light.SetActive(true);
				rain.SetActive(true);
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.3f,0.3f,0.2f,0.75f);
				lig.color=Color.gray;
				head_light.SetActive(true);
				rain.SetActive(true);
			}
		}
		
		
		else if(PlayerPrefs.GetInt("Selected Level")==10)
		{
			if(LevelSelectionScript.temp==2)
			{
				RenderSettings.skybox=mat1;
				RenderSettings.ambientLight=new Color(0.3f,0.3f,0.3f,0.3f);
				lig.color=Color.blue;
				head_light.SetActive(true);
				rain.SetActive(false);
				StartCoroutine("delay");
			}
			
			else if(LevelSelectionScript.temp==1)
			{
				RenderSettings.skybox=mat2;
				RenderSettings.ambientLight= new Color(0.9f,0.9f,0.9f,0.9f);
				lig.color=Color.gray;
				head_light.SetActive(false);
				rain.SetActive(false);
			}
		}
	}
	
	IEnumerator delay()
	{
		// WaitForSeconds counts scaled game time, so the button never appears while Time.timeScale
		// is 0.
		yield return new WaitForSeconds(2f);
		HeadLightBtn.SetActive(true);
	}
	IEnumerator delay2()
	{
		yield return new WaitForSeconds(2f);
		NewBusPop_up.SetActive(true);		
		// Setting the flag stops Start from launching delay2 again on later loads of level 4 with
		// temp 1.
		PlayerPrefs.SetInt("visited",1);
	}
	IEnumerator delay3()
	{
		yield return new WaitForSeconds(2f);
		NewLevelsPop_up.SetActive(true);		
		PlayerPrefs.SetInt("visited2",1);
	}
}
