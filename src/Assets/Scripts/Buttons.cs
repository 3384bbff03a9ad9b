/*
 * Level-complete Next: flags the menu for level selection and names Menu for LevelProgress before
 * loading the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    public static Buttons myScript;
    public bool Is_ExitCanShow = true;

    private void Awake()
    {
        myScript = this;
    }

    public void LevelCompleteNext()
    {
        MenuManager.gotoLevelSelction = true;
        LevelProgress.loadLevelName = "Menu";
        SceneManager.LoadScene("Loading");
    }
}
