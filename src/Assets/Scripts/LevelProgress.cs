/*
 * Drives the loading screen. Start loads the scene named in the static loadLevelName, or Menu when
 * it is unset, asynchronously. Update maps that load's progress onto the bar and the percentage
 * text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelProgress : MonoBehaviour {

	public	Text	loadingText;
	public	Image	ProgressBar;
	
	AsyncOperation	async=null;
	public static string loadLevelName;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		if(loadLevelName == null)
			loadLevelName = "Menu";
		ProgressBar.fillAmount = 0;
		
		StartCoroutine(LoadLevel(loadLevelName));
	}
	
	IEnumerator LoadLevel(string Level)
	{
		async=SceneManager.LoadSceneAsync(Level);
		yield return async;
	}

	// Update is called once per frame
	void Update () 
	{
		if(async != null)
		{
			if (async.progress >= 0.8f)
			{
				// Rescales late progress by 0.9, so a progress of 0.9 gives a full bar and 100%,
				// and 0.8 gives about 89%.
				ProgressBar.fillAmount = async.progress/0.9f;
			}
			else
			{
				ProgressBar.fillAmount = async.progress;
			}
			
			loadingText.text = "Loading "+(int)(ProgressBar.fillAmount*100)+"%";
		}
	}
	
}
