/*
 * Singleton that runs one level. Start loads the target, hits, reward and time for
 * StaticVariables.selectedLevel, derives strength and shield, and starts the clock. Update tracks
 * elapsed time and lights up to three stars from currentHits against targetHits. OnlevelComplete,
 * which EnemyManager calls when no enemies remain, saves score, unlocks progress and records
 * stars, then OnDelayComplete shows the results 1.5 seconds later. Other scripts read _state;
 * enemies stop attacking once it is levelFailed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameManager : MonoBehaviour {
	public static GameManager _instance;
	public GameObject _hitParticle;
	public GameObject _hitParticle1;

	public GameObject _legRightParticle;
	public GameObject _legLeftParticle;
	public GameObject particlePosForLeg;
	public GameObject scorePopUpeffect;

	public GameObject _specialHitEffect;
	public UiManager _uiManager;
	public Shader shader1;
	public LevelsManager _levelManager;
	/// <summary>
	/// Starts at targetCount; EnemyManager then overwrites it with the live enemy count.
	/// </summary>
	public int currentTargetCount; //total target count 
	public int currentHits;
	public int currentScore;
	public int targetCount;
	public int targetHits;
	public int reward;
	public int targetTime;
	public int currentStrength;
	public int currentShield;
	private float hitsRatio;

	private float gameTime;
	private float startTimeofGame;
	private bool readTime;
	private int gotStars;

	//______________ pause management
	public gameState _state;
	public TutorialManager _tutoManager;


	public GameObject SkipLevelPopUp;//NoThanksbutton
	public GameObject GameOverPopUp;
	public bool shareclick;

	/// <summary>
	/// Static, so these survive scene reloads; OnlevelComplete resets both.
	/// </summary>
	public static int LevelFailCount1;
	public static int LevelFailCount2;
	void OnEnable()
	{
		if (_instance == null) {
			_instance = this;
		}
	}
	void OnDisable()
	{
		if (_instance != null) {
			_instance = null;
		}
	}
	void Start () 
	{
		
		AudioManager._instance.ChangeSound (AudioManager._instance.playArea);
		_state = gameState.playing;
		currentHits = 0;
		_uiManager = GetComponent<UiManager> ();
		StaticVariables.multiPlayerGame = false;

		if (StaticVariables._levelsData != null) {
			// Without loaded level data, the inspector values stay in place.
			targetCount = StaticVariables._levelsData [StaticVariables.selectedLevel].target;
			targetHits = StaticVariables._levelsData [StaticVariables.selectedLevel].hits;
			reward = StaticVariables._levelsData [StaticVariables.selectedLevel].reward;
			targetTime= StaticVariables._levelsData [StaticVariables.selectedLevel].time;
		}

		currentTargetCount = targetCount;
		startTimeofGame = Time.time;
		readTime = true;
		// Integer division: power 5 adds 2.
		currentStrength = StaticVariables.currentglouse + StaticVariables.currentPower / 2;
		currentShield = StaticVariables.currentJacket;
		gotStars = 0;
		hitsRatio = 0;
		print ("InGame ad.......");

	}

	/// <summary>
	/// Leg hits score 18 and others 8; the value is also stored in ScoreParticle.val.
	/// </summary>
	public void IncreaseScore(bool fromLeg)
	{
		if (fromLeg) {
			ScoreParticle.val = 18;
			currentScore += 18;
		} else {
			ScoreParticle.val = 8;
			currentScore+=8;
		}
	}
	public void OnlevelComplete()
	{
		AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.levelCompleted);
		Buttons.myScript.Is_ExitCanShow = false;
		Vector3 camPos = CameraEffect._instance.target.transform.localPosition;
		// rotation.y is a quaternion component, and its sign tells which way the player faces,
		// choosing camera z 35 or 29.
		if (CharacterControl._instance.transform.rotation.y > 0) {
			camPos.z = 35f;
		} else {
			camPos.z = 29f;
		}
		CameraEffect._instance.target.transform.localPosition = camPos;
		_state = gameState.levelCompleted;
		_uiManager.playAreaUi.SetActive (false);
		int score = PlayerPrefs.GetInt (playerprefsStrings.totalScore.ToString ());
		// New total is the saved total plus this level's score plus reward; 1000 + 96 + 50 gives
		// 1146.
		score = score + currentScore + reward;
		PlayerPrefs.SetInt (playerprefsStrings.totalScore.ToString (), score);
		// Compared against the total just written, so the best score follows the cumulative total.
		if (PlayerPrefs.GetInt (playerprefsStrings.BestScore.ToString ()) < PlayerPrefs.GetInt (playerprefsStrings.totalScore.ToString ())) {
			PlayerPrefs.SetInt (playerprefsStrings.BestScore.ToString(), score);
			print ("Best : " + PlayerPrefs.GetInt (playerprefsStrings.BestScore.ToString ()));
		}
		readTime = false;
		_uiManager.levelCompHits.text = currentHits.ToString ();
		_uiManager.levelCompreward.text = reward.ToString ();
		_uiManager.levlCompTime.text = ((int)gameTime).ToString ();
		_uiManager.levlCompTarget.text = targetCount.ToString ();
		_uiManager.totalScoreVal.text = score.ToString ();
		Time.timeScale = 1;
		Invoke ("OnDelayComplete", 1.5f);


		// Later checks override earlier ones, so the highest lit star sets gotStars.
		if (_uiManager.stars [0].enabled) {
			gotStars = 1;
		}
		if (_uiManager.stars [1].enabled) {
			gotStars = 2;
		}
		if (_uiManager.stars [2].enabled) {
			gotStars = 3;
		}
		// Unlocks one more level only when completing the newest unlocked level, capped at 20.
		if (StaticVariables.unlockedLevels <= StaticVariables.selectedLevel + 1) {
			if (StaticVariables.unlockedLevels < 20) {
				StaticVariables.unlockedLevels += 1;
			}
		}


		PlayerPrefs.SetInt (playerprefsStrings.unlockedLevls.ToString (), StaticVariables.unlockedLevels);

		// unlockedStars holds one digit per level; gotStars (0 to 3) fits in one character and is
		// written only when it beats the saved count.
		int currentStars = int.Parse (StaticVariables.unlockedStars [StaticVariables.selectedLevel].ToString ());
		if (currentStars < gotStars) {
			char[] data = StaticVariables.unlockedStars.ToCharArray ();
			char[] newStars = gotStars.ToString ().ToCharArray ();
			data [StaticVariables.selectedLevel] = newStars [0];
			StaticVariables.unlockedStars = new string (data);
			PlayerPrefs.SetString (playerprefsStrings.unlockedStars.ToString (), StaticVariables.unlockedStars);
		}

		Debug.Log ("Level No : " + StaticVariables.selectedLevel);
		// Index 19 is the last level, so a game-over popup follows 2 seconds later.
		if (StaticVariables.selectedLevel == 19) {
			
			Invoke ("ShowGameOver", 2.0f);
		}


		print ("Best score..........");
		LevelFailCount1 = 0;
		LevelFailCount2 = 0;
		CheckRate ();
		CheckShare (StaticVariables.selectedLevel);
		print ("Level complet ad...........");

	}



	public void ShowGameOver()
	{
		GameOverPopUp.gameObject.SetActive (true);
	}



	public void CheckShare(int Value)
	{
		
	}

	private void Shareopen ()
	{

	}


	public void CheckRate()
	{
	}

	private void CallRateAfterDelay()
	{
		print ("yes");
	}



	public void OnDelayComplete()
	{
		CharacterControl._instance._self.SetTrigger ("OnLevelComplete");
		//------------ setting the canvas into levelcompleted state
		_uiManager.levelComplete.gameObject.SetActive (true);
		_uiManager.levelComplete.PlayAnimations (false);//enables animation of canvas view
		for (int i = 0; i < gotStars; i++) {
			_uiManager.levelCompleteStars [i].enabled = true;
			// Stars pop in at 1.0, 1.1 and 1.2 seconds.
			iTween.ScaleFrom (_uiManager.levelCompleteStars [i].gameObject, iTween.Hash ("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", i * 0.1f + 1.0f));
		}
	}


	public void Levelfaildvideo()
	{
		_uiManager.levelfailvideo.gameObject.SetActive (true);
		_uiManager.playAreaUi.SetActive (false);
		// usecontrol is static and is not reset in Start, so it stays false until set elsewhere.
		usecontrol = false;
	}

	public void OnLevelFail()
	{
		Buttons.myScript.Is_ExitCanShow = false;
		AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.levelFial);
		LevelFailCount1++;
		LevelFailCount2++;
		print(" Count : "+ StaticVariables.unlockedLevels+" StaticVariables.selectedLevel :"+StaticVariables.selectedLevel);
		_uiManager.playAreaUi.SetActive (false);
		_state = gameState.levelFailed;
		_uiManager.levelFail.gameObject.SetActive (true);
		_uiManager.levelFail.PlayAnimations (false);
		print ("LevelFail Ad...........");

	}

	public void ShowSkipLevelPopUp()
	{
		SkipLevelPopUp.gameObject.SetActive (true);
		print ("Unlock this Level with some coins Here");
	}
	public void ShowLfPage()
	{
		// Shows the same fail screen as OnLevelFail, without the sound, counters or hiding the
		// play UI.
		_state = gameState.levelFailed;
		_uiManager.levelFail.gameObject.SetActive (true);
		_uiManager.levelFail.PlayAnimations (false);

	}
	void ShowUnlockAllPopUp()
	{
	
	}

	//-----------------update
	public static bool usecontrol = true;
	void Update () 
	{
		if (readTime) {
			gameTime = Time.time - startTimeofGame;//for getting the game time
		}

		if (currentHits !=0) {
			// With targetHits 20 and currentHits 13, the ratio is 0.65, which lights two stars;
			// nothing here turns a star off again.
			hitsRatio = (float)currentHits / targetHits;
			if (hitsRatio > 0.2f) {
				if (!_uiManager.stars [0].enabled) {
					_uiManager.stars [0].enabled = true;
				} 
				if (hitsRatio > 0.6f) {
					if (!_uiManager.stars [1].enabled) {
						_uiManager.stars [1].enabled = true;
					}
				}
				if (hitsRatio > 0.8f) {
					if (!_uiManager.stars [2].enabled) {
						_uiManager.stars [2].enabled = true;
					}
				}
			}
		
		}
	}

}
