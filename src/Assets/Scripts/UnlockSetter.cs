/*
 * Seeds first-run save data in PlayerPrefs and loads saved progress into StaticVariables each time
 * the object is enabled.
 */
using UnityEngine;

public class UnlockSetter : MonoBehaviour
{
    void OnEnable()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so an absent star
        // string is taken as a fresh install and every default below is written.
        if (PlayerPrefs.GetString(playerprefsStrings.unlockedStars.ToString()) == string.Empty)
        {
            Debug.Log("Called Inside");
            // One character per entry: twenty for stars and five for strengths, all starting at 0;
            // level 1 starts unlocked.
            PlayerPrefs.SetString(playerprefsStrings.unlockedStars.ToString(), "00000000000000000000");
            PlayerPrefs.SetInt(playerprefsStrings.unlockedLevls.ToString(), 1);
            PlayerPrefs.SetString(playerprefsStrings.unlockedStrength.ToString(), "00000");
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), 0);
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), 0);
            PlayerPrefs.SetString(playerprefsStrings.tutoComplete.ToString(), "false");
            PlayerPrefs.SetString("IntroTextShown", "false");
            PlayerPrefs.SetInt(playerprefsStrings.normalEnemyDeadCount.ToString(), 0);
            PlayerPrefs.SetInt(playerprefsStrings.FatEnemyDeadCount.ToString(), 0);
        }
        // Runs on every enable, seeded or not, so StaticVariables mirrors the saved values;
        // IntroTextShown is written above but not loaded here.
        StaticVariables.unlockedStars = PlayerPrefs.GetString(playerprefsStrings.unlockedStars.ToString());
        StaticVariables.unlockedLevels = PlayerPrefs.GetInt(playerprefsStrings.unlockedLevls.ToString());
        StaticVariables.unlockedStrength = PlayerPrefs.GetString(playerprefsStrings.unlockedStrength.ToString());
        StaticVariables.totalScore = PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString());
        StaticVariables.currentPower = PlayerPrefs.GetInt(playerprefsStrings.currentSelectedPower.ToString());
        StaticVariables.tutoShown = PlayerPrefs.GetString(playerprefsStrings.tutoComplete.ToString());
        StaticVariables.currentNormalEnemyDead = PlayerPrefs.GetInt(playerprefsStrings.normalEnemyDeadCount.ToString());
        StaticVariables.currentFatEnemyDead = PlayerPrefs.GetInt(playerprefsStrings.FatEnemyDeadCount.ToString());

    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
/// <summary>
/// Member names become PlayerPrefs keys through ToString, so renaming one changes its key and
/// leaves data saved under the old name unread.
/// </summary>
public enum playerprefsStrings
{
    unlockedStars,
    unlockedLevls,
    unlockedStrength,
    unlockedStrengthRit,
    unlockedStrengthZay,
    unlockedStrengthSoh,
    unlockedStrengthRah,
    unlockedStrengthSun,
    totalScore,
    currentSelectedPower,
    tutoComplete,
    normalEnemyDeadCount,
    FatEnemyDeadCount,
    BestScore,
}
public enum swipes
{
    left,
    right,
    up,
    down,
    rightUp,
    leftUp,
    tapLeft,
    tapRight,
    None
}
