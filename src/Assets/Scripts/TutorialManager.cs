/*
 * Steps the player through a fixed tutorial of taps and swipes, one prompt at a time. Start waits
 * two seconds, then ShowTuto uses the counter number to pick a prompt, shows the text board and
 * arrow, and advances the counter. ClearTextAndImage sets tutoDone, hides the prompt and calls
 * ShowTuto again one second later, so the two methods alternate. After the seventh step the
 * tutorial is saved as complete in PlayerPrefs and the After coroutine hands control to
 * EnemyManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TutorialManager : MonoBehaviour
{
    public direcctionForTuto _direction;
    /// <summary>
    /// Index of the next step; it is cast to direcctionForTuto, so the enum's declaration order
    /// sets the prompt order, and 7 means finished.
    /// </summary>
    int number;
    public Image _arrow, _textBoard;
    public string[] texts;
    public Text textTuto;
    public GameObject perfectBoard;
    /// <summary>
    /// Static, so other scripts can read it; false while a prompt is waiting, true once
    /// ClearTextAndImage has run.
    /// </summary>
    public static bool tutoDone;
    void Awake()
    {
        // Registers this object with the scene's LevelsManager before any Start runs.
        FindObjectOfType<LevelsManager>().tutoreialObj = this.gameObject;
    }
    private void OnEnable()
    {
    }
    // Start is called before the first frame update
    private void Start()
    {
        GameManager._instance._tutoManager = this;
        Invoke("ShowTuto", 2f);
    }
    /// <summary>
    /// Runs once at the end: shows the board, waits two seconds in total, then calls
    /// EnemyManager.SetNext.
    /// </summary>
    IEnumerator After()
    {
        _textBoard.enabled = true;
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(1f);
        EnemyManager._instance.SetNext();
    }
    public void ShowTuto()
    {
        if (PlayerPrefs.GetString(playerprefsStrings.tutoComplete.ToString()) == "true")
        {
            gameObject.SetActive(false);
        }
        Debug.Log(number);
        // Counter values 0 to 6 are the seven steps; 7 is reached only after the up step, since
        // ClearTextAndImage calls back here once per step.
        if (number == 7)
        {
            StaticVariables.tutoShown = "true";
            PlayerPrefs.SetString(playerprefsStrings.tutoComplete.ToString(), "true");
            StartCoroutine("After");
            _arrow.enabled = false;
        }
        else
        {
            // Example: number 3 casts to tapLeft, the fourth step, which also calls
            // EnemyManager.SetNextTuto.
            switch ((direcctionForTuto)number)
            {
                case direcctionForTuto.tap:
                    _direction = direcctionForTuto.tap;
                    _arrow.enabled = false;
                    tutoDone = false;
                    textTuto.text = "Tap On Screen Right To Hit";
                    _textBoard.enabled = true;
                    break;
                case direcctionForTuto.left:
                    _direction = direcctionForTuto.left;
                    _arrow.enabled = true;
                    // Rotations are relative to the arrow's unrotated pose, which this left step
                    // uses; the other cases turn or flip it from there.
                    _arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    textTuto.text = "Swipe Left";
                    tutoDone = false;
                    _textBoard.enabled = true;
                    break;
                case direcctionForTuto.leftUp:
                    _direction = direcctionForTuto.leftUp;
                    _arrow.enabled = true;
                    _arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
                    textTuto.text = "Swipe LeftUp";
                    tutoDone = false;
                    _textBoard.enabled = true;
                    break;
                case direcctionForTuto.right:
                    _direction = direcctionForTuto.right;
                    _arrow.enabled = true;
                    _arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    textTuto.text = "Swipe Right";
                    tutoDone = false;
                    _textBoard.enabled = true;
                    break;
                case direcctionForTuto.rightUp:
                    _direction = direcctionForTuto.rightUp;
                    _arrow.enabled = true;
                    _arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -125));
                    textTuto.text = "Swipe RightUp";
                    tutoDone = false;
                    _textBoard.enabled = true;
                    break;
                case direcctionForTuto.up:
                    _direction = direcctionForTuto.up;
                    _arrow.enabled = true;
                    _arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    textTuto.text = "Swipe Up";
                    tutoDone = false;
                    _textBoard.enabled = true;
                    break;
                case direcctionForTuto.tapLeft:
                    _direction = direcctionForTuto.tapLeft;
                    _arrow.enabled = false;
                    tutoDone = false;
                    textTuto.text = "Tap On Screen Left To Hit";
                    _textBoard.enabled = true;
                    EnemyManager._instance.SetNextTuto();
                    break;
            }
            // Advances only when a prompt was shown, so the next ShowTuto call moves to the
            // following step.
            number++;
        }
    }
    public void ClearTextAndImage()
    {
        tutoDone = true;
        _arrow.enabled = false;
        textTuto.text = string.Empty;
        _textBoard.enabled = false;
        Invoke("ShowTuto", 1f);

    }

}
public enum direcctionForTuto
{
    tap,
    right,
    rightUp,
    tapLeft,
    left,
    leftUp,
    up
}
