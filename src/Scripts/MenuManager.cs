/*
 * Drives the main menu. It shows pages by toggling their GameObjects, picks the opening page at
 * Start from static flags and StaticVariables, and handles theme, level, upgrade, store, settings,
 * credits and sound buttons. Levels are grouped five per theme across four themes, so a level
 * index divided by 5 gives its theme, and the theme strip scrolls 700 units per theme. The
 * selected level, selected theme and unlocked count live in StaticVariables and are shared by the
 * level-selection methods. These methods fill the level number, stars and info texts from the
 * MenuUnlockElementCheck component. OnBackButton routes a back press according to _currentPage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Set on enable only when empty, and cleared on disable whichever instance it holds.
    /// </summary>
    public static MenuManager _instance;
    bool increase;

    #region Pages
    public GameObject menuPage;
    public GameObject themeSelctionPage;
    public GameObject storePage;
    public GameObject settingsPage;
    public GameObject upgradePage;
    public GameObject levelSelPage;
    #endregion

    public Image upgradeFill;
    public Image[] upgradeElements;
    public Button playFromLevelSel, nextTheme, preTheme, nextLevel, preLevel;
    public GameObject playText;
    public Sprite[] bodyUpgrades;
    public Image settignImage;
    public Text CreditText,levelNo;
    public GameObject scrollVal;
    public Text[] _levelInfoTexts;
    bool creditClicked;
    public MenuUnlockElementCheck _menuUnlock;
    public Image[] stars;
    public bool onfromUpgradePage;
    public Text upgradeCost, totalScore, equipText;
    public GameObject upgradeBtn, equipBtn, levelInfoPlay;
    public Text themeName, theme2LockText, theme3LockText, theme4LockText;
    public Image theme2LockTex, theme3Tex, theme4Tex;
    public Pages _currentPage;
    public GameObject exitPopUp;
    public GameObject storyUi;
    /// <summary>
    /// Current x offset of the theme strip; the Next and Prev tweens add or subtract 700 from it,
    /// so it must match the strip's anchored x.
    /// </summary>
    float lastVal;
    /// <summary>
    /// Index 0 to 3 of the theme shown on the strip, read by the lock popup and the Next and Prev
    /// buttons.
    /// </summary>
    int displayingTheme;
    /// <summary>
    /// These static flags choose the page Start opens; each is cleared after use, gotoLevelSelction
    /// in GOTOLEVELselect.
    /// </summary>
    public static bool gotoLevelSelction;
    public static bool gotoUpgradePage;
    public static bool gotostore;

    #region MusicVariables
    public Image soundTarget;
    public Sprite soundOff, soundOn;
    #endregion

    public GameObject bgimg;
    public GameObject Btn_UnlockAll;
    public int indexplayer;
    public GameObject Btn_Buy;

    private void OnEnable()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        OnCompleteAnimation();
        Time.timeScale = 1f;
    }
    void OnCompleteAnimation()
    {
        // Moves this object to a fixed position over half a second and leaves only the main menu
        // page visible.
        iTween.MoveTo(gameObject, iTween.Hash("x", 0.16f, "y", -1.15f, "z", 0.3f, "easetype", "linear", "Time", 0.5f));
        menuPage.SetActive(true);
        themeSelctionPage.SetActive(false);
        storePage.SetActive(false);
        settingsPage.SetActive(false);
        upgradePage.SetActive(false);
        levelSelPage.SetActive(false);
    }
    private void OnDisable()
    {
        if (_instance != null)
        {
            _instance = null;
        }
    }
    void Start()
    {
        // Creates the best-score key with 0 so that later reads find it.
        if (!PlayerPrefs.HasKey(playerprefsStrings.BestScore.ToString()))
        {
            PlayerPrefs.SetInt(playerprefsStrings.BestScore.ToString(), 0);
        }
        exitPopUp.SetActive(false);
        // Play stays disabled until a level is shown; SetLevelDetails and
        // SetLevelDetailsFromThemeSel enable it.
        playFromLevelSel.interactable = false;
        _menuUnlock = GetComponent<MenuUnlockElementCheck>();
        if (StaticVariables.introShown)
        {
            if (gotoLevelSelction)
            {
                // Returning to level selection advances to the next level if it is unlocked; for
                // example, level 6 with 8 unlocked becomes 7.
                if (StaticVariables.selectedLevel < StaticVariables.unlockedLevels)
                {
                    StaticVariables.selectedLevel += 1;
                }
                DirectToLevelSel();
                // A level that is not first in its theme opens that theme directly: levels 0 to 4
                // map to theme 0, 5 to 9 to theme 1, and so on. A multiple of 5, including 0, goes
                // to theme selection instead.
                if (StaticVariables.selectedLevel % 5 != 0)
                {

                    if (StaticVariables.selectedLevel < 5)
                    {
                        OnTheme(0);
                    }
                    else if (StaticVariables.selectedLevel < 10)
                    {
                        OnTheme(1);
                    }
                    else if (StaticVariables.selectedLevel < 15)
                    {
                        OnTheme(2);
                    }
                    else if (StaticVariables.selectedLevel < 20)
                    {
                        OnTheme(3);
                    }
                }
                else
                {
                    OnPlayClick();
                }
            }
            else if (gotoUpgradePage)
            {
                upgradePage.gameObject.SetActive(true);
                OnUpgradeClcik(0);
                gotoUpgradePage = false;
            }
            else if (gotostore)
            {
                OnStoreClick();
                gotostore = false;
            }
            else
            {
                menuPage.gameObject.SetActive(true);
            }
        }
        else
        {
            // On the first visit the menu page appears after a 0.7 second wait, and the intro is
            // then marked as shown.
            StartCoroutine(OffRun());
        }
        #region MusicCheck
        // A soundVal of true means muted, so volume is 0.
        if (StaticVariables.soundVal)
        {
            AudioListener.volume = 0;
            soundTarget.sprite = soundOn;
        }
        else
        {
            AudioListener.volume = 1;
            soundTarget.sprite = soundOff;
        }
        #endregion
    }
    void DirectToLevelSel()
    {
        // A lock overlay hides once enough levels are unlocked: more than 5 unlocks theme 2, more
        // than 10 theme 3, and more than 15 theme 4. OnTheme reads these overlays to refuse locked
        // themes.
        if (StaticVariables.unlockedLevels > 5)
        {
            theme2LockText.gameObject.SetActive(false);
            theme2LockTex.gameObject.SetActive(false);
        }
        if (StaticVariables.unlockedLevels > 10)
        {
            theme3LockText.gameObject.SetActive(false);
            theme3Tex.gameObject.SetActive(false);
        }
        if (StaticVariables.unlockedLevels > 15)
        {
            theme4LockText.gameObject.SetActive(false);
            theme4Tex.gameObject.SetActive(false);
        }
        // Example: level 12 gives theme 2 and a strip offset of -1400; lastVal is kept in step for
        // later Next and Prev tweens.
        displayingTheme = StaticVariables.selectedLevel / 5;
        scrollVal.GetComponent<RectTransform>().anchoredPosition = new Vector2(-displayingTheme * 700, 0);
        lastVal = -displayingTheme * 700;
        // The clamp runs after the offset is applied, so it changes only displayingTheme.
        if (displayingTheme < 0 || displayingTheme >= 4)
        {
            displayingTheme = 0;
        }
        print("displayingTheme : " + displayingTheme);
    }
    void Update()
    {
        // Reloads the total score from PlayerPrefs every frame and hides the unlock-all button
        // once 20 or more levels are unlocked.
        StaticVariables.totalScore = PlayerPrefs.GetInt(playerprefsStrings.totalScore.ToString());
        totalScore.text = StaticVariables.totalScore.ToString();
        if (PlayerPrefs.GetInt(playerprefsStrings.unlockedLevls.ToString()) >= 20 && Btn_UnlockAll.activeInHierarchy)
        {
            Btn_UnlockAll.gameObject.SetActive(false);
        }
    }
    void completeAnimRun()
    {

    }
    IEnumerator OffRun()
    {
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(0.3f);
        OnStoryNextClick();
        StaticVariables.introShown = true;
        increase = true;
    }
    public void OnStoryNextClick()
    {
        menuPage.gameObject.SetActive(true);
    }
    public void OnLevels(int number)
    {
        // number is a slot within the current theme and is accepted only if its absolute index is
        // unlocked. Example: theme 1 with 7 unlocked accepts slots 0 and 1 (levels 5 and 6) and
        // ignores slot 2.
        if (number < StaticVariables.unlockedLevels - 5 * StaticVariables.selectedThemeNumber)
        {
            StaticVariables.selectedLevel = number + 5 * StaticVariables.selectedThemeNumber;
            SetLevelDetails(StaticVariables.selectedLevel);
        }
        else
        {

        }

    }
    public void GamePlayButtonClick()
    {
        // Theme scenes use one-based theme numbers, so theme 0 is stored as Theme1; the name is
        // stored before the Loading scene opens.
        LevelProgress.loadLevelName = "Theme" + (StaticVariables.selectedThemeNumber + 1);

        SceneManager.LoadScene("Loading");
    }

    public void OnThemeLockClick()
    {
        // Pops in the lock message for the shown theme with an overshoot scale. Invoke hides it
        // after two seconds, finding AfterTheme1 to AfterTheme3 by name.
        if (displayingTheme == 1)
        {
            theme2LockText.transform.localScale = Vector3.one;
            iTween.ScaleFrom(theme2LockText.gameObject, iTween.Hash("x", 0, "y", 0, "time", .5f, "easetype", iTween.EaseType.easeOutBack));
            Invoke("AfterTheme1", 2);
        }
        if (displayingTheme == 2)
        {
            theme3LockText.transform.localScale = Vector3.one;
            iTween.ScaleFrom(theme3LockText.gameObject, iTween.Hash("x", 0, "y", 0, "time", .5f, "easetype", iTween.EaseType.easeOutBack));
            Invoke("AfterTheme2", 2);
        }
        if (displayingTheme == 3)
        {
            theme4LockText.transform.localScale = Vector3.one;
            iTween.ScaleFrom(theme4LockText.gameObject, iTween.Hash("x", 0, "y", 0, "time", .5f, "easetype", iTween.EaseType.easeOutBack));
            Invoke("AfterTheme3", 2);
        }
    }

    void AfterTheme1()
    {
        theme2LockText.transform.localScale = Vector3.zero;
    }
    void AfterTheme2()
    {
        theme3LockText.transform.localScale = Vector3.zero;
    }
    void AfterTheme3()
    {
        theme4LockText.transform.localScale = Vector3.zero;
    }

    public void OnTheme(int number)
    {
        AudioManager._instance.ChangeSound(AudioManager._instance.SelectionBg);

        Debug.Log(StaticVariables.unlockedLevels + "Levels are");
        // A theme counts as locked while its lock overlay is active, so this depends on
        // DirectToLevelSel or OnPlayClick having hidden the unlocked ones first. The music change
        // above happens even for a locked theme.
        if (number == 1 && theme2LockTex.gameObject.activeInHierarchy)
        {
            return;
        }
        else if (number == 2 && theme3Tex.gameObject.activeInHierarchy)
        {
            return;
        }
        else if (number == 3 && theme4Tex.gameObject.activeInHierarchy)
        {
            return;
        }


        StaticVariables.selectedThemeNumber = number;
        displayingTheme = number;
        themeSelctionPage.gameObject.SetActive(false);
        _currentPage = Pages.CharacterSelection;

        levelSelPage.gameObject.SetActive(true);
        SetLevelDetailsFromThemeSel();
    }

    public void Charselectback()
    {

    }
    public void OnPlayer(int number)
    {
        indexplayer = number;
    }
    public void GOTOLEVELselect()
    {
        if (!gotoLevelSelction)
        {
            // Without the flag, picks a default level for the selected theme. For theme 1: exactly
            // 10 unlocked selects level 9, more than 10 selects level 5, and fewer than 10 selects
            // the latest unlocked level.
            if (StaticVariables.unlockedLevels >= (StaticVariables.selectedThemeNumber + 1) * 5)
            {
                if (StaticVariables.unlockedLevels == ((StaticVariables.selectedThemeNumber + 1) * 5))
                {
                    StaticVariables.selectedLevel = StaticVariables.selectedThemeNumber * 5 + 4;
                }
                else
                {
                    StaticVariables.selectedLevel = StaticVariables.selectedThemeNumber * 5;
                }
            }
            else
            {
                StaticVariables.selectedLevel = StaticVariables.unlockedLevels - 1;
            }
        }
        else
        {
            // With the flag set, the level chosen in Start is kept and the flag is consumed.
            gotoLevelSelction = false;
        }
        SetLevelDetails(StaticVariables.selectedLevel);
        _currentPage = Pages.LevlSelection;

        levelSelPage.gameObject.SetActive(true);
        // Saves the index last set by OnPlayer.
        PlayerPrefs.SetInt("CurrentPlayer", indexplayer);
    }
    public void OnThemeBack()
    {
        AudioManager._instance.ChangeSound(AudioManager._instance.MenuBg);

        themeSelctionPage.gameObject.SetActive(false);
        menuPage.gameObject.SetActive(true);
        // Re-enables the level buttons' components, not their interactable state.
        preLevel.enabled = true;
        nextLevel.enabled = true;
    }
    public void OnSettingsClick()
    {
        settingsPage.gameObject.SetActive(true);
    }
    public void OnSettingsHomeClick()
    {
        menuPage.gameObject.SetActive(true);
        settingsPage.gameObject.SetActive(false);
    }

    public void OnStoreClick()
    {
        storePage.gameObject.SetActive(true);
        upgradePage.SetActive(false);
    }
    public void playerback()
    {
        themeSelctionPage.gameObject.SetActive(true);
    }
    public void OnStoreHomeClick()
    {
        storePage.gameObject.SetActive(false);
        menuPage.gameObject.SetActive(true);
    }
    public void HitParticles()
    {
        Debug.Log("Called");
        // Plays two clips through the AudioManager's camera audio source.
        AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyReaction1);
        AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.flipHit);
    }
    public void OnPlayClick()
    {
        if (StaticVariables.unlockedLevels > 5)
        {
            theme2LockText.gameObject.SetActive(false);
            theme2LockTex.gameObject.SetActive(false);
        }
        if (StaticVariables.unlockedLevels > 10)
        {
            theme3LockText.gameObject.SetActive(false);
            theme3Tex.gameObject.SetActive(false);
        }
        if (StaticVariables.unlockedLevels > 15)
        {
            theme4LockText.gameObject.SetActive(false);
            theme4Tex.gameObject.SetActive(false);
        }
        // Preselects the latest unlocked level and scrolls the strip to its theme; for example, 8
        // unlocked selects level 7 on theme 1 at offset -700.
        StaticVariables.selectedLevel = StaticVariables.unlockedLevels - 1;
        displayingTheme = StaticVariables.selectedLevel / 5;
        menuPage.gameObject.SetActive(false);
        themeSelctionPage.gameObject.SetActive(true);
        lastVal = -displayingTheme * 700;
        scrollVal.GetComponent<RectTransform>().anchoredPosition = new Vector2(lastVal, 0);
        if (displayingTheme < 0)
        {
            displayingTheme = 0;
        }
    }
    public void LevelSelBackClick()
    {
        levelSelPage.SetActive(false);
        themeSelctionPage.gameObject.SetActive(true);
        // The theme is re-derived from the selected level, since the level arrows can move the
        // selection into another theme.
        displayingTheme = StaticVariables.selectedLevel / 5;
    }
    public void LevelSelHomeClick()
    {
        levelSelPage.gameObject.SetActive(false);
        menuPage.gameObject.SetActive(true);
        _currentPage = Pages.Menu;
    }
    public void NextThemeClicked()
    {
        nextTheme.interactable = true;
        // Moving the strip by +700 shows the lower-numbered theme. preTheme is disabled on
        // arriving at theme 0, and displayingTheme never drops below 0.
        lastVal += 700;
        if (displayingTheme == 1)
        {
            preTheme.interactable = false;
        }
        if (displayingTheme > 0)
        {
            displayingTheme--;
        }
        iTween.MoveTo(scrollVal.gameObject, iTween.Hash("x", lastVal, "easetype", iTween.EaseType.linear, "islocal", true, "time", 0.5f));
    }
    public void PrevThemeClicked()
    {
        preTheme.interactable = true;
        // Mirrors NextThemeClicked: -700 shows the higher theme, nextTheme is disabled on arriving
        // at theme 3, and displayingTheme stops at 3.
        lastVal -= 700;
        if (displayingTheme == 2)
        {
            nextTheme.interactable = false;
        }
        if (displayingTheme < 3)
        {
            displayingTheme++;
        }
        iTween.MoveTo(scrollVal.gameObject, iTween.Hash("x", lastVal, "easetype", iTween.EaseType.linear, "islocal", true, "time", 0.5f));
    }

    public void OnUpgradePageClick()
    {
        upgradePage.gameObject.SetActive(true);
        levelSelPage.gameObject.SetActive(false);
        OnUpgradeClcik(1);
    }
    public void OnUpgradePageHomeClick()
    {
        upgradePage.gameObject.SetActive(false);
        menuPage.gameObject.SetActive(true);
    }
    public void OnUpgradeBackclick()
    {
        upgradePage.gameObject.SetActive(false);
        levelSelPage.gameObject.SetActive(true);
    }
    public void OnUpgradePageStoreClick()
    {

    }
    public void CloseShop()
    {
        upgradePage.gameObject.SetActive(true);
        storePage.SetActive(false);

    }
    public void OnStoreBack()
    {
        upgradePage.gameObject.SetActive(false);
        levelSelPage.gameObject.SetActive(true);
    }
    public void OnStrengthSelection()
    {
        // Needs at least five entries in both upgradeElements and bodyUpgrades; each element is
        // zeroed and then scaled back in with an overshoot.
        for (int i = 0; i < 5; i++)
        {
            upgradeElements[i].gameObject.transform.localScale = Vector3.zero;
            iTween.ScaleTo(upgradeElements[i].gameObject, iTween.Hash("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0));
            upgradeElements[i].sprite = bodyUpgrades[i];
        }
        OnUpgradeClcik(1);
    }
    /// <summary>
    /// Unlike the int overload, this leaves the fill bar unchanged and always selects item 1.
    /// </summary>
    void OnUpgradeClcik()
    {
        SetUpgrades(1);
        _menuUnlock.selectedItem = 1;
        _menuUnlock.CheckUpdatesForCharacter();
    }

    public void OnUpgradeClcik(int number)
    {
        // The fill grows 0.2 per item: item 0 gives 0.2, item 1 gives 0.4 and item 4 gives 1.0.
        upgradeFill.fillAmount = 0.2f + (0.2f * number);
        SetUpgrades(number);
        _menuUnlock.selectedItem = number;
        _menuUnlock.CheckUpdatesForCharacter();
    }
    public void OnCreditsClick()
    {
        // The flag blocks overlapping runs. The credits fade in over 0.5 s, then tweenOver fades
        // them out after 1.5 s and clears the flag.
        if (!creditClicked)
        {
            creditClicked = true;
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "Easetype", iTween.EaseType.linear, "ONUPDATE", "FadeSettingPage"));
            Invoke("tweenOver", 1.5f);
        }
    }

    #region MusicOnOff

    public void OnSoundClick()
    {
        // Toggles on the current volume and stores the muted state in soundVal, which Start
        // reapplies.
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
    #endregion
    void FadeSettingPage(float val)
    {
        // A val of 0 shows the settings image and hides the credits; a val of 1 does the reverse.
        settignImage.color = new Color(1, 1, 1, 1 - val);
        CreditText.color = new Color(1, 1, 1, val);
    }
    void tweenOver()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f, "Easetype", iTween.EaseType.linear, "ONUPDATE", "FadeSettingPage"));
        creditClicked = false;
    }

    void SetLevelDetailsFromThemeSel()
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].enabled = false;
        }
        // If the selected level belongs to another theme, picks the lower of that theme's last
        // level and the latest unlocked one. Example: theme 2 with 12 unlocked gives min(11, 14) =
        // 11.
        if (StaticVariables.selectedLevel / 5 != StaticVariables.selectedThemeNumber)
        {
            StaticVariables.selectedLevel = Mathf.Min(StaticVariables.unlockedLevels - 1, StaticVariables.selectedThemeNumber * 5 + 4);
        }
        Debug.Log("CameInside" + StaticVariables.selectedLevel);
        levelNo.text = (StaticVariables.selectedLevel + 1).ToString();
        // Each unlockedStars entry is turned into text and parsed as that level's star count; the
        // stars array holds three images.
        int starCount = int.Parse(StaticVariables.unlockedStars[StaticVariables.selectedLevel].ToString());
        for (int i = 0; i < starCount; i++)
        {
            stars[i].enabled = true;
            stars[i].gameObject.transform.localScale = Vector3.one;
        }
        SetTextsForLevels(StaticVariables.selectedLevel);
        playFromLevelSel.interactable = true;
    }
    void SetTextsForLevels(int number)
    {
        // Texts 0 to 3 show the level's target, time, hits and reward from _menuUnlock.levels; the
        // panel and play button are then forced to full scale.
        _levelInfoTexts[0].text = _menuUnlock.levels[number].target.ToString();
        _levelInfoTexts[1].text = _menuUnlock.levels[number].time.ToString();
        _levelInfoTexts[2].text = _menuUnlock.levels[number].hits.ToString();
        _levelInfoTexts[3].text = _menuUnlock.levels[number].reward.ToString();
        _levelInfoTexts[0].transform.parent.gameObject.transform.localScale = Vector3.one;
        levelInfoPlay.gameObject.transform.localScale = Vector3.one;
    }
    void SetUpgrades(int number)
    {
        Btn_Buy.gameObject.SetActive(true);
        upgradeCost.text = _menuUnlock.strengthCosts[number].ToString();
    }

    public void OnLevelNextButton()
    {
        // Moves only onto unlocked levels; selectedThemeNumber is not changed here.
        if (StaticVariables.selectedLevel + 1 < StaticVariables.unlockedLevels)
        {
            SetLevelDetails(StaticVariables.selectedLevel + 1);
        }
    }
    public void OnLevelPrevButton()
    {
        if (StaticVariables.selectedLevel > 0)
        {
            SetLevelDetails(StaticVariables.selectedLevel - 1);
        }
    }
    void SetLevelDetails(int number)
    {
        // Acts only when number is 0 to 19; any other value leaves the selection and the texts
        // unchanged.
        for (int i = 0; i < 20; i++)
        {
            if (i == number)
            {
                levelNo.text = (i + 1).ToString();
                StaticVariables.selectedLevel = number;
                levelNo.transform.parent.gameObject.transform.localScale = Vector3.one;
                int starCount = int.Parse(StaticVariables.unlockedStars[number].ToString());
                for (int j = 0; j < 3; j++)
                {
                    stars[j].enabled = false;
                }
                for (int j = 0; j < starCount; j++)
                {
                    stars[j].enabled = true;
                    stars[j].gameObject.transform.localScale = Vector3.one;
                }
                SetTextsForLevels(number);
                playFromLevelSel.interactable = true;
            }
        }
    }
    public void OnBackButton()
    {
        // Back from the main menu opens the exit popup. Pages without a case, such as the
        // CharacterSelection set by OnTheme, do nothing.
        switch (_currentPage)
        {
            case Pages.Menu:
                exitPopUp.SetActive(true);
                break;
            case Pages.LevlSelection:
                LevelSelBackClick();
                break;
            case Pages.Settings:
                OnSettingsHomeClick();
                break;
            case Pages.Store:
                OnStoreHomeClick();
                break;
            case Pages.ThemeSelection:
                OnThemeBack();
                break;
            case Pages.Upgrades:
                OnUpgradePageHomeClick();
                break;
            default:
                break;
        }
    }

}
