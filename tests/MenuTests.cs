/*
 * Drives the menu scenes through the shared GameTest helpers, each test starting from the fresh
 * static state that GameTest's constructor restores. A test seeds saved progress with Start, or
 * loads the Loading scene directly. It then sends menu button calls, key presses and frame steps
 * as text commands through Do. Afterwards it checks the page objects' active flags, UI texts and
 * transforms, the StaticVariables mirror of the save, and PlayerPrefs. Frame counts are time: one
 * frame is 0.05 s, so "frames 12" covers 0.6 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Job01_FirstRunSavesProgressThatEveryStartReadsBack()
    {
        // Loading runs with no saved values, so the asserts below check the defaults the first run
        // writes; the changed values then prove that the Menu scene reads the save into
        // StaticVariables.
        Do("scene Loading", "frames 30");
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevls"));
        Assert.Equal(new string('0', 20), PlayerPrefs.GetString("unlockedStars"));
        Assert.Equal("00000", PlayerPrefs.GetString("unlockedStrength"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal("false", PlayerPrefs.GetString("tutoComplete"));
        PlayerPrefs.SetInt("unlockedLevls", 7);
        PlayerPrefs.SetString("tutoComplete", "true");
        Do("scene Menu");
        Assert.Equal(7, StaticVariables.unlockedLevels);
        Assert.Equal("true", StaticVariables.tutoShown);
    }

    [Fact]
    public void Job02_LoadingFollowsTheSceneItLoads()
    {
        // The scene is only loaded, not stepped, so the first check sees the label before any
        // progress; it reaches 100% after three frames and the menu exists one frame later.
        Do("scene Loading");
        Assert.Equal("Loading 0%", Text("loadingText"));
        Do("frames 1");
        Assert.Equal("Loading 30%", Text("loadingText"));
        Do("frames 2");
        Assert.Equal("Loading 100%", Text("loadingText"));
        Do("frames 1");
        Assert.NotNull(MenuManager._instance);
    }

    [Fact]
    public void Job03_MenuButtonsOpenTheirPages()
    {
        Start(unlocked: 6);
        // Each step is a menu call, a page that must be active after it, and a page that must not
        // be; a null entry skips that check, for pages whose state after the call is left open.
        var steps = new (string call, string shown, string hidden)[]
        {
            ("OnSettingsClick", "SettingsPage", null), ("OnSettingsHomeClick", "MenuPage", "SettingsPage"),
            ("OnStoreClick", "StorePage", "UpgradePage"), ("CloseShop", "UpgradePage", "StorePage"),
            ("OnStoreHomeClick", "MenuPage", "StorePage"), ("OnUpgradePageClick", "UpgradePage", "LevelSelectionPage"),
            ("OnStoreBack", "LevelSelectionPage", "UpgradePage"), ("OnUpgradePageClick", "UpgradePage", "LevelSelectionPage"),
            ("OnUpgradeBackclick", "LevelSelectionPage", "UpgradePage"), ("OnUpgradePageHomeClick", "MenuPage", "UpgradePage"),
            ("OnPlayClick", "ThemeSelectionPage", "MenuPage"),
            ("OnThemeBack", "MenuPage", "ThemeSelectionPage"), ("playerback", "ThemeSelectionPage", null),
            ("OnTheme 1", "LevelSelectionPage", "ThemeSelectionPage"), ("LevelSelBackClick", "ThemeSelectionPage", "LevelSelectionPage"),
            ("OnTheme 1", "LevelSelectionPage", null), ("LevelSelHomeClick", "MenuPage", "LevelSelectionPage"),
        };
        foreach (var (call, shown, hidden) in steps)
        {
            // The call name is passed as the assert message, so a failure reports which step in
            // the sequence broke.
            Do("call MenuManager " + call);
            Assert.True(shown == null || Active(shown), call);
            Assert.False(hidden != null && Active(hidden), call);
        }
    }

    [Fact]
    public void Job03_BackButtonActsByTheCurrentPage()
    {
        Start();
        // Each page is opened and its animation call made with false before the back button is
        // pressed, and the back button must close that page.
        Do("call MenuManager OnSettingsClick", "call SettingsPage PlayAnimations false");
        Assert.Equal(Pages.Settings, Menu._currentPage);
        Do("call MenuManager OnBackButton");
        Assert.False(Active("SettingsPage"));
        Do("call MenuManager OnUpgradePageClick", "call UpgradePage PlayAnimations false", "call MenuManager OnBackButton");
        Assert.False(Active("UpgradePage"));
        Do("call MenuManager OnStoreClick", "call StorePage PlayAnimations false", "call MenuManager OnBackButton");
        Assert.False(Active("StorePage"));
        Assert.True(Active("MenuPage"));
        Assert.False(Active("exitPopUp"));
        // On the menu page itself the back button leaves the page open and shows the exit popup
        // instead.
        Do("call MenuPage PlayAnimations false", "call MenuManager OnBackButton");
        Assert.True(Active("exitPopUp"));
        Do("call exitPopUp SetActive false", "call MenuManager OnPlayClick", "call MenuManager OnTheme 0", "call MenuManager GOTOLEVELselect");
        // From theme selection, the home button followed by back also ends at the exit popup, so
        // the theme page is not left open behind it.
        Do("call MenuManager LevelSelHomeClick", "call MenuManager OnBackButton");
        Assert.False(Active("ThemeSelectionPage"));
        Assert.True(Active("exitPopUp"));
        // Making the store active and playing its animation with true still leaves it inactive at
        // the check.
        Do("call StorePage SetActive true", "call StorePage PlayAnimations true");
        Assert.False(Active("StorePage"));
    }

    [Fact]
    public void Job03_IntroRunsOnceCoinsShownUnlockAllHiddenAtTwentyLevels()
    {
        // Eight frames after Loading the intro has not run yet; by frame 28 it has, with the
        // unlock-all button shown for a save below twenty levels.
        Do("scene Loading", "frames 8");
        Assert.False(StaticVariables.introShown);
        Do("frames 20");
        Assert.True(StaticVariables.introShown);
        Assert.True(Active("Btn_UnlockAll"));
        // The save is changed behind the menu's back; one frame later the coin label shows 340 and
        // the unlock-all button is hidden, so the menu picks up these saved values within a frame.
        PlayerPrefs.SetInt("totalScore", 340);
        PlayerPrefs.SetInt("unlockedLevls", 20);
        Do("frames 1");
        Assert.Equal("340", Text("totalScore"));
        Assert.False(Active("Btn_UnlockAll"));
    }

    [Fact]
    public void Job04_ThemeSelectionRefusesLockedThemesAndScrolls()
    {
        Start(unlocked: 6);
        // With six levels open, only themes 0 and 1 are open, since GameTest maps level n to theme
        // (n - 1) / 5; theme 2 is refused and the level page stays closed.
        Do("call MenuManager OnPlayClick", "call MenuManager OnTheme 2");
        Assert.False(Active("LevelSelectionPage"));
        Assert.Equal(-700, Menu.scrollVal.transform.localPosition.x);
        // Twelve frames after the lock click the lock text is at full scale and the scroll has
        // reached -1400; thirty frames later the text has shrunk back to 0.
        Do("call MenuManager PrevThemeClicked", "call MenuManager OnThemeLockClick", "frames 12");
        Assert.Equal(1, Menu.theme3LockText.transform.localScale.x, 3);
        Assert.Equal(-1400, Menu.scrollVal.transform.localPosition.x, 3);
        Do("frames 30");
        Assert.Equal(0, Menu.theme3LockText.transform.localScale.x);
        // At one end of the scroll the next button turns non-interactive, and after three next
        // clicks the previous button does instead; the two checks pin both ends of the range.
        Do("call MenuManager PrevThemeClicked");
        Assert.False(Menu.nextTheme.interactable);
        Do("call MenuManager NextThemeClicked", "call MenuManager NextThemeClicked", "call MenuManager NextThemeClicked");
        Assert.False(Menu.preTheme.interactable);
        Assert.True(Menu.nextTheme.interactable);
        // Opening theme 1 selects its last open level, shown as 6, and selectedLevel counts from
        // 0.
        Do("call MenuManager OnTheme 1");
        Assert.True(Active("LevelSelectionPage"));
        Assert.Equal(1, StaticVariables.selectedThemeNumber);
        Assert.Equal("6", Text("levelNo"));
        Assert.Equal(Pages.CharacterSelection, Menu._currentPage);
        // Theme 0 with six levels open plays index 4, its fifth and last level, which shows that
        // the selection stops at the theme's end.
        Do("call MenuManager LevelSelBackClick", "call MenuManager OnTheme 0", "call MenuManager GamePlayButtonClick", "frames 6");
        Assert.Equal(4, StaticVariables.selectedLevel);
    }

    [Fact]
    public void Job05_LevelSelectionShowsOpenLevelsOnly()
    {
        // The star string gives level 1 two stars and level 2 one star, so the enabled flags below
        // read true,true,false and true,false,false.
        Start(unlocked: 3);
        PlayerPrefs.SetString("unlockedStars", "21" + new string('0', 18));
        // Asking for level 4 with three levels open leaves the page on level 3, the last open one.
        Do("scene Menu", "call MenuManager OnPlayClick", "call MenuManager OnTheme 0", "call MenuManager OnLevels 3");
        Assert.Equal("3", Text("levelNo"));
        Do("call MenuManager OnLevels 0");
        Assert.Equal(new[] { true, true, false }, Menu.stars.Select(s => s.enabled));
        Assert.Equal(new[] { "2", "60", "10", "100" }, Menu._levelInfoTexts.Select(t => t.text));
        // Three next presses from level 1 stop at index 2, the last open level, rather than
        // running past it.
        Do("call MenuManager OnLevelNextButton", "call MenuManager OnLevelNextButton", "call MenuManager OnLevelNextButton");
        Assert.Equal(2, StaticVariables.selectedLevel);
        Do("call MenuManager OnLevelPrevButton");
        Assert.Equal("2", Text("levelNo"));
        Assert.Equal(new[] { true, false, false }, Menu.stars.Select(s => s.enabled));
        Assert.True(Menu.playFromLevelSel.interactable);
        // Choosing fighter 3 saves it as CurrentPlayer, and GOTOLEVELselect moves the selection
        // from level 2 back to the last open level 3; the info texts change with that level and
        // fighter.
        Do("call MenuManager OnPlayer 3", "call MenuManager GOTOLEVELselect");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentPlayer"));
        Assert.Equal(2, StaticVariables.selectedLevel);
        Assert.Equal("3", Text("levelNo"));
        Assert.Equal(new[] { "3", "70", "14", "140" }, Menu._levelInfoTexts.Select(t => t.text));
    }

    [Fact]
    public void Job06_PlayLoadsTheThemeThroughLoading()
    {
        Start(unlocked: 6);
        // One frame after play the Loading scene is up with the target scene name for theme index
        // 1; five frames later the game scene is running at index 5, level 6.
        Do("call MenuManager OnPlayClick", "call MenuManager OnTheme 1", "call MenuManager GamePlayButtonClick", "frames 1");
        Assert.Equal("Theme2", LevelProgress.loadLevelName);
        Assert.True(Active("Loading"));
        Do("frames 5");
        Assert.NotNull(GameManager._instance);
        Assert.Equal(5, StaticVariables.selectedLevel);
    }

    [Fact]
    public void Job07_SoundSwitchIsKeptAcrossScenes()
    {
        Start();
        // Muting sets the global listener volume to 0 and shows the sprite held in soundOn; the
        // game scene shows the same sprite and keeps the volume, so the setting outlives the scene
        // change.
        Do("call MenuManager OnSoundClick");
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(Menu.soundOn, Menu.soundTarget.sprite);
        Do("call MenuManager OnPlayClick", "call MenuManager OnTheme 0", "call MenuManager GamePlayButtonClick", "frames 6");
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(UiManager.mee.soundOn, UiManager.mee.soundTarget.sprite);
        // The game's own sound button restores volume 1 and leaves soundVal false.
        Do("call GameManager OnSoundClick");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(StaticVariables.soundVal);
    }

    [Fact]
    public void Job08_CreditsFadeInAndBack()
    {
        Start();
        // After 0.6 s the credits are fully shown and the settings image hidden; 35 more frames
        // reverse both.
        Do("call MenuManager OnSettingsClick", "call MenuManager OnCreditsClick", "frames 12");
        Assert.Equal(1, Menu.CreditText.color.a);
        Assert.Equal(0, Menu.settignImage.color.a);
        Do("frames 35");
        Assert.Equal(0, Menu.CreditText.color.a);
        Assert.Equal(1, Menu.settignImage.color.a);
    }

    [Fact]
    public void Job09_UpgradesAreBoughtWithCoinsAndSavedPerFighter()
    {
        // With 100 coins the shown cost of 200 cannot be paid, so the buy opens the store and
        // leaves the strength string unchanged.
        Start(coins: 100);
        Do("call MenuManager OnUpgradePageClick");
        Assert.Equal("200", Text("upgradeCost"));
        Assert.Equal(0.4f, Menu.upgradeFill.fillAmount, 3);
        Do("call MenuManager OnUpgradeBuyButton");
        Assert.True(Active("StorePage"));
        Assert.Equal("00000", StaticVariables.unlockedStrength);
        PlayerPrefs.SetInt("totalScore", 5000);
        // The frame step lets the menu see the 5000 coins before buying item 2: the cost is 400
        // (5000 - 4600), position 2 of the strength string becomes 1, and the item becomes the
        // selected power.
        Do("frames 1", "call MenuManager OnUpgradeClcik 2", "call MenuManager OnUpgradeBuyButton");
        Assert.Equal(4600, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal("00100", PlayerPrefs.GetString("unlockedStrength"));
        Assert.Equal(2, PlayerPrefs.GetInt("currentSelectedPower"));
        Assert.True(Active("equipBtn"));
        Assert.Equal("", Text("upgradeCost"));
        string[] fighters = { "Ritesh", "Zayed", "Sohail", "SunilShetty", "RahulDev" };
        string[] keys = { "Rit", "Zay", "Soh", "Sun", "Rah" };
        // Each fighter has its own strength key; buying item i for fighter i must set position i
        // of that fighter's string.
        for (int i = 0; i < 5; i++)
        {
            Do("call MenuManager OnUpgradeClcik " + i, "call MenuManager OnUpgradeBuyButton" + fighters[i]);
            Assert.Equal('1', PlayerPrefs.GetString("unlockedStrength" + keys[i])[i]);
        }
        Do("call MenuManager OnUpgradeClcik 2", "call MenuManager SetEquipButton");
        Assert.Equal(2, StaticVariables.currentPower);
        // Selecting strength puts the body sprite into upgrade slot 4 at scale 0, and the slot
        // grows to full scale within 12 frames.
        Do("call MenuManager OnStrengthSelection");
        Assert.Same(Menu.bodyUpgrades[4], Menu.upgradeElements[4].sprite);
        Assert.Equal(0, Menu.upgradeElements[4].transform.localScale.x);
        Do("frames 12");
        Assert.Equal(1, Menu.upgradeElements[4].transform.localScale.x, 3);
    }

    [Fact]
    public void Job10_VideoUnlocksTheSelectedItem()
    {
        Start();
        // The video unlock spends no coins, since Start gives 0: position 3 of the tattoo string
        // is set, that tattoo is current, and equip replaces upgrade.
        Do("call MenuManager OnUpgradePageClick", "call MenuManager OnUpgradeClcik 3", "call MenuManager Videounlocktatoo");
        Assert.Equal("00010", StaticVariables.unlockedtattoos);
        Assert.Equal(3, StaticVariables.currenttattoo);
        Assert.False(Active("upgradeBtn"));
        Assert.True(Active("equipBtn"));
    }

    [Fact]
    public void Job11_WelcomeBonusAddsFiveHundredCoins()
    {
        Start(coins: 20);
        // 20 starting coins plus the 500 bonus gives 520.
        Do("call WelcomeBonus Claim");
        Assert.Equal(520, PlayerPrefs.GetInt("totalScore"));
        Assert.False(Active("WelcomeBonus"));
    }

    [Fact]
    public void Job12_FightingFactsShowAFactAndReleaseTheShareReward()
    {
        Start(coins: 50);
        Assert.NotEqual("", Text("MyFact"));
        Assert.Equal("Share and Get        200!", Text("RewarsText"));
        // Releasing the share reward shows the reward object; taking it adds 200 to the 50
        // starting coins.
        Do("call SharePanel ReleaseReward");
        Assert.True(Active("RewardObj"));
        Do("call SharePanel ReleaseHere");
        Assert.Equal(250, PlayerPrefs.GetInt("totalScore"));
    }

    [Fact]
    public void Job13_PlayTimerShowsMinutesAndSecondsAcrossScenes()
    {
        Start();
        // The timer is set directly and keeps counting; after one frame the label shows minutes
        // and seconds.
        TimerScript.myScript.TimerTimeInSec = 125;
        Do("frames 1");
        Assert.Equal("2:06", Text("Text_Time"));
        Do("call MenuManager GamePlayButtonClick", "frames 6");
        Assert.True(Active("Timer"));
        // Seven frames in all have passed, 0.35 s, so a timer that kept running through the scene
        // change is past 125.25.
        Assert.True(TimerScript.myScript.TimerTimeInSec > 125.25f);
        Do("call Buttons LevelCompleteNext", "frames 8");
        Assert.True(Active("LevelSelectionPage"));
        // After returning to the menu exactly one time label exists, so going back does not create
        // a second timer.
        Assert.Single(Engine.objects, g => g.name == "Text_Time");
    }

    [Fact]
    public void Job14_MenuCharacterJumpsOffAndSoundsTheFlipHit()
    {
        Start();
        // After the jump the character has no parent and stands at y = 30 after 12 frames.
        Do("call MenuCharacter Onjump", "frames 12");
        Transform character = Get<MenuCharacter>().transform;
        Assert.Null(character.parent);
        Assert.Equal(30, character.position.y, 3);
        Do("call MenuCharacter HitParticleOnFlipHit");
        AudioManager audio = AudioManager._instance;
        // The flip hit plays two clips in order, the enemy reaction and then the flip hit sound,
        // as the last two played by the camera audio.
        Assert.Equal(new[] { audio.enemyReaction1, audio.flipHit }, audio._camAudio.played.TakeLast(2));
    }

    [Fact]
    public void Job15_UiElementsMoveInAndOut()
    {
        Start();
        RectTransform title = (RectTransform)Get<MoveUiBaseCanvas>().transform;
        Assert.Equal(-400, title.anchoredPosition.x);
        // Key C brings the title in from x = -400 to 0 and key R sends it back; a Call on the
        // title brings it in again.
        Do("key C", "frames 10");
        Assert.Equal(0, title.anchoredPosition.x, 3);
        Do("key R", "frames 10");
        Assert.Equal(-400, title.anchoredPosition.x, 3);
        Do("call Title Call", "frames 10");
        Assert.Equal(0, title.anchoredPosition.x, 3);
        RectTransform button = (RectTransform)Get<ButtonMovement>().transform;
        Assert.Equal(640, button.anchoredPosition.x, 3);
        // Turning the play button off and on puts it at 0, and within 12 frames it moves back out
        // to 640.
        Do("call PlayButton SetActive false", "call PlayButton SetActive true");
        Assert.Equal(0, button.anchoredPosition.x, 3);
        Do("frames 12");
        Assert.Equal(640, button.anchoredPosition.x, 3);
    }

    [Fact]
    public void Job15_EachEffectComesInOnCallAndGoesOutOnReverse()
    {
        Start();
        var effects = new[] { MoveUiBaseCanvas.EffectType.up, MoveUiBaseCanvas.EffectType.alphaFade, MoveUiBaseCanvas.EffectType.scale, MoveUiBaseCanvas.EffectType.clockRadius };
        // One new image object per effect, each playing straight away with 0.5 s for both
        // directions, so the 12 frames (0.6 s) below end every move.
        var moving = effects.Select(effect =>
        {
            GameObject go = new GameObject(effect.ToString(), typeof(RectTransform));
            go.transform.parent = Get<MoveUiBaseCanvas>().transform.root;
            go.AddComponent<Image>();
            MoveUiBaseCanvas m = go.AddComponent<MoveUiBaseCanvas>();
            m.effect = effect;
            m.directPlay = true;
            m.time = m.revTime = 0.5f;
            return m;
        }).ToArray();
        float[] State() => new[] { moving[0].transform.localPosition.y, moving[1].GetComponent<Image>().color.a,
            moving[2].transform.localScale.x, moving[3].GetComponent<Image>().fillAmount };
        Do("frames 1");
        // After one frame every effect is at its start: offset 400 up, alpha 0, scale 0 and fill
        // 0; after 0.6 s all are at their end, and key R returns them to the start.
        Assert.Equal(new[] { 400f, 0, 0, 0 }, State());
        Do("frames 12");
        Assert.Equal(new[] { 0f, 1, 1, 1 }, State());
        Do("key R", "frames 12");
        Assert.Equal(new[] { 400f, 0, 0, 0 }, State());
    }

    [Fact]
    public void Job16_SliderMovesItsTarget()
    {
        Start();
        // Setting the slider to 0.5 moves its target object to local x 0.5.
        Do("call Slider SetValueTo 0.5");
        Assert.Equal(0.5f, Get<SetValue>().TargetObj.transform.localPosition.x);
    }
}
