/*
 * Drives the in-level HUD: Start resets result panels and stars, picks a random image on every
 * fifth level and applies the saved sound setting, and Update copies score, hits and target from
 * GameManager each frame. OnSoundClick toggles audio and keeps StaticVariables.soundVal in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiManager : MonoBehaviour
{
    public static UiManager mee;
    public Image playerHealth, scoreBarDown;
    public ForMenuAnimations levelComplete, levelFail, levelfailvideo;
    public Text score, hits, target;
    public Image[] stars;
    public Image[] levelCompleteStars;
    public GameObject playAreaUi, pauseUi, exitUi, storyUi;
    public Text levlCompTarget, levlCompTime, levelCompHits, levelCompreward;
    public GameObject[] levelsStartText;
    public Text targetTextforLevelstart;
    public Text totalScoreVal;
    public Image[] _allImages;
    public Image soundTarget;
    public Sprite soundOff, soundOn;
    void Start()
    {
        mee = this;
        // Needs one entry per theme, indexed by StaticVariables.selectedThemeNumber.
        levelsStartText[StaticVariables.selectedThemeNumber].SetActive(true);
        levelComplete.gameObject.SetActive(false);
        levelFail.gameObject.SetActive(false);
        levelfailvideo.gameObject.SetActive(false);
        playAreaUi.gameObject.SetActive(true);
        // Both star arrays must hold at least three images.
        for (int i = 0; i < 3; i++)
        {
            stars[i].enabled = false;
        }
        for (int i = 0; i < 3; i++)
        {
            levelCompleteStars[i].enabled = false;
        }
        // True for levels 0, 5, 10 and so on; Random.Range excludes its upper bound, so with four
        // images ran is 0 to 3 and exactly one stays enabled. Time.timeScale ends at 1 in both
        // branches.
        if (StaticVariables.selectedLevel % 5 == 0)
        {
            Time.timeScale = 0f;
            int ran = Random.Range(0, _allImages.Length);
            for (int i = 0; i < _allImages.Length; i++)
            {
                if (i == ran)
                {
                    _allImages[i].enabled = true;
                }
                else
                {
                    _allImages[i].enabled = false;
                }
            }
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 1f;
        }
        // soundVal true means muted: volume 0 with the soundOn sprite, while false means volume 1
        // with soundOff.
        if (!StaticVariables.soundVal)
        {
            AudioListener.volume = 1;
            soundTarget.sprite = soundOff;
        }
        else
        {
            AudioListener.volume = 0;
            soundTarget.sprite = soundOn;
        }
    }
    public void OnSoundClick()
    {
        // Toggles from the listener's current volume rather than from soundVal, then writes
        // soundVal to match.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            soundTarget.sprite = soundOff;
            StaticVariables.soundVal = false;
        }
        else
        {
            AudioListener.volume = 0;
            soundTarget.sprite = soundOn;
            StaticVariables.soundVal = true;
        }
    }
    void Update()
    {
        score.text = GameManager._instance.currentScore.ToString();
        hits.text = GameManager._instance.currentHits.ToString();
        target.text = GameManager._instance.currentTargetCount.ToString();
        // Player input stays off while the level-fail video panel is shown.
        if(levelfailvideo.gameObject.activeSelf)
        {
            GameManager.usecontrol =false;
        }
        else
        {
            GameManager.usecontrol =true;
        }
    }
}
