/*
 * Claim adds 500 to the total score, saves it to PlayerPrefs, hides the welcome panel and sets
 * time scale back to 1.
 */
using UnityEngine;

public class WelcomeBonus : MonoBehaviour
{
    public GameObject WelcomeObj;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Claim()
    {
        StaticVariables.totalScore += 500;
        PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(),StaticVariables.totalScore);
        WelcomeObj.gameObject.SetActive(false);
        Time.timeScale =1;
    }
}
