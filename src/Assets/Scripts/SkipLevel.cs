using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipLevel : MonoBehaviour
{
    public static SkipLevel myScript;
    private void Awake()
    {
        myScript = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SkipLevel_Yes()
    {
        // Skipping costs 500, and the new total is saved to PlayerPrefs at once.
        if (StaticVariables.totalScore >= 500)
        {
            StaticVariables.totalScore -= 500;
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);
            // Unlocks the next level only when the selected one is the newest unlocked, never past
            // 20.
            if (StaticVariables.unlockedLevels <= StaticVariables.selectedLevel + 1 && StaticVariables.unlockedLevels < 20)
            {

                StaticVariables.unlockedLevels++;
            }
            PlayerPrefs.SetInt(playerprefsStrings.unlockedLevls.ToString(), StaticVariables.unlockedLevels);
            Buttons.myScript.LevelCompleteNext();
        }
        else
        {


            print("Not Enough Coins");
            // With too few coins, go through Loading back to Menu, flagged to open the store.
            MenuManager.gotostore = true;
            LevelProgress.loadLevelName = "Menu";
            SceneManager.LoadScene("Loading");

        }
        // The dialog is hidden in both branches.
        gameObject.SetActive(false);
    }

    public void SkipLevel_No()
    {
        gameObject.SetActive(false);
    }
}
