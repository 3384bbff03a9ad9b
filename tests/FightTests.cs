/*
 * Drives whole fights through the example host: the GameTest helpers set up a level with Fight or
 * Start and pass Host command lines to Do, then each test checks the game's singletons,
 * PlayerPrefs, active pages and component state. Frame counts fix timing, so an assert after
 * "frames N" requires an effect within N frames. Some tests set static values such as
 * Game.currentHits directly and let the next frame show them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : GameTest
{
    /// <summary>
    /// Only x counts, as an absolute distance, so an enemy 1.2 units left or right of the fighter
    /// both give 1.2.
    /// </summary>
    static float Gap(Component a) => Math.Abs(a.transform.position.x - CharacterControl._instance.transform.position.x);

    [Fact]
    public void Job17_LevelSetsUpTheChosenFighterAndLayout()
    {
        Fight(unlocked: 2, player: 2);
        Assert.True(Active("Player2"));
        Assert.False(Active("Player0"));
        Assert.True(Active("Level2"));
        Assert.False(Active("Level1"));
        Assert.NotEmpty(EnemyManager._instance._enemies);
        Assert.DoesNotContain(EnemyManager._instance._enemies, e => e._type == enemyType._enemy2);
        // On level 2 the fighter stands at x = 20 and the camera sits at z = -10, checked to three
        // decimals.
        Assert.Equal(20, CharacterControl._instance.transform.position.x, 3);
        Assert.Equal(-10, CameraEffect._instance.transform.position.z, 3);
        Assert.False(Active("TutoRilal"));
    }

    [Fact]
    public void Job17_TutorialOnALaterLevelUsesThatLevelsLayout()
    {
        // Standard error is captured so the assert below can require that a tutorial started from
        // level 6 writes nothing to it.
        StringWriter errors = new StringWriter();
        Console.SetError(errors);
        Fight(unlocked: 6, tutorialDone: false);
        Assert.Equal("", errors.ToString());
        Assert.True(Active("Level1"));
        Assert.Equal("Tap On Screen Right To Hit", Text("textTuto"));
    }

    [Fact]
    public void Job18_EnemiesSpawnAndTakeTurnsUntilTheLastDies()
    {
        Fight(unlocked: 5);
        EnemyManager manager = EnemyManager._instance;
        Assert.Equal(5, manager._enemies.Count);
        Assert.Equal(5, Game.currentTargetCount);
        EnemyCharacter first = manager.selectedEnemy;
        // 200 damage kills at once; 12 frames let the manager drop the dead enemy, pick another
        // and count the target down from 5 to 4.
        first.GotHit(kicks.LegMiddle1, 200);
        Do("frames 12");
        Assert.DoesNotContain(first, manager._enemies);
        Assert.Contains(manager.selectedEnemy, manager._enemies);
        Assert.Equal(4, Game.currentTargetCount);
        manager.SetNextTuto();
        Assert.True(manager.selectedEnemy.fromLeft);
        manager.CreateEnemy(enemyType._enemy7, true);
        Do("frames 25");
        Assert.Equal(5, manager._enemies.Count);
        // A copy is iterated because the hits can remove enemies from _enemies; once the last one
        // dies the level is completed with no enemy selected.
        foreach (EnemyCharacter enemy in manager._enemies.ToList()) enemy.GotHit(kicks.LegMiddle1, 200);
        Do("frames 12");
        Assert.Null(manager.selectedEnemy);
        Assert.Equal(gameState.levelCompleted, Game._state);
    }

    [Fact]
    public void Job19_EnemyApproachesAttacksFallsBackAndDies()
    {
        Fight();
        EnemyCharacter enemy = EnemyManager._instance.selectedEnemy;
        Animator anim = enemy.GetComponentInChildren<Animator>();
        // After the opening frames of Fight the enemy stands 1.2 units away with its Hit trigger
        // set and its hand collider on.
        Assert.Equal(1.2f, Gap(enemy), 3);
        Assert.Contains("Hit", anim.triggers);
        Assert.True(enemy.handcollider1.enabled);
        enemy.GotHit(kicks.LegMiddle3, 30);
        Assert.Equal((int)HitReaction.OnStomockHeavy1, anim.GetInteger("SelectedReactNumber"));
        Assert.False(enemy.handcollider1.enabled);
        enemy.GotHit(kicks.ToCenterPoint, 30);
        Assert.Equal((int)HitReaction.OncenterPoint, anim.GetInteger("SelectedReactNumber"));
        Do("frames 30");
        Assert.True(Gap(enemy) > 2);
        // After 30 + 30 damage this 50-point back-flip kills: death animation 1, the Dead trigger
        // and the controller switched off.
        enemy.GotHit(kicks.BackFlipHit, 50);
        Assert.Equal(1, anim.GetInteger("SelectedDeadNumber"));
        Assert.Contains("Dead", anim.triggers);
        Assert.False(enemy.GetComponent<CharacterController>().enabled);
        // The corpse switches to a transparent shader within 50 frames and is gone from
        // Engine.objects within 50 more, adding one to FatEnemyDeadCount.
        Do("frames 50");
        Assert.Equal("Transparent/Diffuse", enemy.mainMesh.GetComponent<Renderer>().material.shader.name);
        Do("frames 50");
        Assert.DoesNotContain(enemy.gameObject, Engine.objects);
        Assert.Equal(1, PlayerPrefs.GetInt("FatEnemyDeadCount"));
    }

    [Fact]
    public void Job20_TapsAndSwipesReachTheFighter()
    {
        Fight();
        CharacterControl fighter = CharacterControl._instance;
        // Each row holds a touch command, the kick it must select and whether the fighter then
        // faces right, read as rotation.y > 0; x = 100 is the screen's left, x = 1100 its right.
        var inputs = new (string touch, kicks kick, bool right)[]
        {
            ("touch 100 400", kicks.HandMiddle, false), ("touch 300 400 700 400", kicks.LegMiddle1, true),
            ("touch 600 300 300 600", kicks.SpecialLegUp, false), ("touch 600 600 600 200", kicks.LegDown, false),
            ("touch 600 200 600 600", kicks.Up1, false), ("touch 1100 400", kicks.HandMiddle, true),
        };
        foreach (var (touch, kick, right) in inputs)
        {
            Do(touch);
            Assert.Equal(kick, fighter.selectedKick);
            Assert.Equal(right, fighter.transform.rotation.y > 0);
        }
        Assert.False(fighter.upAlso);
        int kicksBefore = fighter._self.triggers.Count;
        // With SwipeInput2 in place of SwipeInput one swipe adds exactly one trigger, a leftward
        // swipe gives LegMiddle1 facing left, and a downward swipe gives LegDown facing right,
        // where the first input faced left.
        Do("call SwipeInput SetActive false", "call SwipeInput2 SetActive true", "touch 700 400 300 400");
        Assert.Equal(kicksBefore + 1, fighter._self.triggers.Count);
        Assert.Equal(kicks.LegMiddle1, fighter.selectedKick);
        Assert.True(fighter.transform.rotation.y < 0);
        Do("touch 700 600 700 200");
        Assert.Equal(kicks.LegDown, fighter.selectedKick);
        Assert.True(fighter.transform.rotation.y > 0);
        Do("call SwipeInput2 SetActive false", "call SwipeInput SetActive true", "call GameManager Levelfaildvideo", "frames 1");
        // From the fail video on, taps add no triggers, even after the video page is hidden again.
        int kicksSoFar = fighter._self.triggers.Count;
        Do("touch 100 400", "call GameManager OnLevelFail", "call LevelFailVideo SetActive false", "touch 100 400");
        Assert.Equal(kicksSoFar, fighter._self.triggers.Count);
    }

    [Fact]
    public void Job21_KicksLandWithTheBoughtStrength()
    {
        Start(coins: 1000);
        // Upgrade 4 is bought with the 1000 coins before the fight, and 116 frames run before the
        // first kick.
        Do("call MenuManager OnUpgradeClcik 4", "call MenuManager OnUpgradeBuyButton");
        Do("call MenuManager OnPlayClick", "call MenuManager OnTheme 0", "call MenuManager GamePlayButtonClick", "frames 116");
        EnemyCharacter enemy = EnemyManager._instance.selectedEnemy;
        KickSelected();
        Do("frames 2");
        // The first kick scores 8 and leaves the enemy at 70 health; the leg kick adds 18 (8 + 18
        // = 26) and takes 30 more (70 to 40), each shown as a "+N" text that is gone 20 frames
        // later.
        Assert.Equal(1, Game.currentHits);
        Assert.Equal(8, Game.currentScore);
        Assert.Equal(70, enemy.healthVal);
        Assert.Contains(Engine.objects, g => g.name == "HitParticle1(Clone)");
        Assert.Equal("+8", Get<TextMesh>("ScorePopUp(Clone)").text);
        Do("frames 5");
        KickSelected(leg: true);
        Do("frames 2");
        Assert.Equal(26, Game.currentScore);
        Assert.Equal(40, enemy.healthVal);
        Assert.Contains(Engine.objects, g => g.GetComponent<TextMesh>()?.text == "+18");
        Do("frames 20");
        Assert.DoesNotContain(Engine.objects, g => g.name == "ScorePopUp(Clone)");
    }

    [Fact]
    public void Job22_EnemyHitsTheFighterUnlessBlockedAndKillsHim()
    {
        Fight();
        // By the end of Fight the enemy has landed one hit, so the bar shows 0.95 and the gotHit
        // clip has played.
        Assert.Equal(0.95f, Get<Image>("playerHealth").fillAmount, 3);
        Assert.Contains(AudioManager._instance.gotHit, AudioManager._instance._camAudio.played);
        // While Model's colliders are off, 30 frames pass with the bar unchanged; with them on,
        // the next enemy hit takes it from 0.95 to 0.9.
        Do("call Model OnColliderOff");
        KickSelected();
        Do("frames 30");
        Assert.Equal(0.95f, Get<Image>("playerHealth").fillAmount, 3);
        Do("call Model OnColliderOn");
        KickSelected();
        Do("frames 30");
        Assert.Equal(0.9f, Get<Image>("playerHealth").fillAmount, 3);
        CharacterControl._instance.GotHit(90);
        Assert.Equal(playercharacterState.dead, CharacterControl._instance._state);
        Assert.Contains("Dead", CharacterControl._instance._self.triggers);
        Assert.True(Active("LevelFail"));
        CharacterControl._instance.GotHit(10);
        Assert.Equal(1, GameManager.LevelFailCount1);
    }

    [Fact]
    public void Job23_HudShowsTheFightAndStarsPastTheirThresholds()
    {
        Fight();
        Assert.Single(UiManager.mee._allImages, i => i.enabled);
        // Star thresholds: 3 hits give the first star, 7 the second and 9 the third, so 2 hits
        // give none and 8 give two.
        int[] hits = { 2, 3, 6, 7, 8, 9 };
        int[] stars = { 0, 1, 1, 2, 2, 3 };
        for (int i = 0; i < hits.Length; i++)
        {
            Game.currentHits = hits[i];
            Do("frames 1");
            Assert.Equal(stars[i], UiManager.mee.stars.Count(s => s.enabled));
        }
        Assert.Equal("9", Text("hits"));
        Assert.Equal("3", Text("target"));
    }

    [Fact]
    public void Job23_NoTipOnOtherLevels()
    {
        Fight(unlocked: 2);
        Assert.DoesNotContain(UiManager.mee._allImages, i => i.enabled);
    }

    [Fact]
    public void Job24_LevelCompleteSavesAndGoesOnToTheNextLevel()
    {
        // Total score = coins 50 + level score 40 + reward 100 = 190; 7 hits earn two stars,
        // stored as the "2" that starts unlockedStars and shown as two lit stars.
        Fight(coins: 50);
        Game.currentScore = 40;
        Game.currentHits = 7;
        Do("frames 1", "call GameManager OnlevelComplete");
        Assert.Equal(190, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal(190, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevls"));
        Assert.StartsWith("20", PlayerPrefs.GetString("unlockedStars"));
        // The complete page needs 31 frames to appear; Next then opens level selection on level 2.
        Do("frames 31");
        Assert.True(Active("LevelComplete"));
        Assert.Equal(new[] { "7", "100", "2", "190" }, new[] { "levelCompHits", "levelCompreward", "levlCompTarget", "totalScoreVal" }.Select(Text));
        Assert.Equal(new[] { true, true, false }, UiManager.mee.levelCompleteStars.Select(s => s.enabled));
        Assert.Contains("OnLevelComplete", CharacterControl._instance._self.triggers);
        Do("call Buttons LevelCompleteNext", "frames 8");
        Assert.True(Active("LevelSelectionPage"));
        Assert.Equal("2", Text("levelNo"));
    }

    [Fact]
    public void Job24_LastLevelEndsTheGame()
    {
        Fight(unlocked: 20);
        // On the last level the game-over popup appears after the 40th or 41st frame, not by the
        // 39th, and no level past 20 is unlocked.
        Do("call GameManager OnlevelComplete", "frames 39");
        Assert.False(Active("GameOverPopUp"));
        Do("frames 2");
        Assert.True(Active("GameOverPopUp"));
        Assert.Equal(20, PlayerPrefs.GetInt("unlockedLevls"));
    }

    [Fact]
    public void Job25_LevelFailShowsItsPagesAndCounts()
    {
        Fight();
        Do("call GameManager Levelfaildvideo", "frames 1");
        Assert.True(Active("LevelFailVideo"));
        Assert.False(Active("PlayArea"));
        Assert.False(GameManager.usecontrol);
        Do("call GameManager ShowLfPage");
        Assert.True(Active("LevelFail"));
        Assert.Equal(gameState.levelFailed, Game._state);
        Do("call GameManager OnLevelFail", "call GameManager OnLevelFail");
        Assert.Equal(2, GameManager.LevelFailCount2);
        Assert.False(Buttons.myScript.Is_ExitCanShow);
        Assert.Contains(AudioManager._instance.levelFial, AudioManager._instance._camAudio.played);
    }

    [Fact]
    public void Job26_SkipLevelWithCoinsGoesOnWithoutOpensTheStore()
    {
        Fight(unlocked: 2, coins: 600);
        // Skipping costs 500 coins: 600 leaves 100 and unlocks level 3; the next skip, with only
        // 100 left, opens the store and unlocks nothing.
        Do("call GameManager ShowSkipLevelPopUp", "call SkipLevelPopUp SkipLevel_No");
        Assert.False(Active("SkipLevelPopUp"));
        Do("call GameManager ShowSkipLevelPopUp", "call SkipLevelPopUp SkipLevel_Yes", "frames 8");
        Assert.Equal(100, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevls"));
        Assert.True(Active("LevelSelectionPage"));
        Assert.Equal("3", Text("levelNo"));
        Do("call MenuManager GOTOLEVELselect", "call MenuManager GamePlayButtonClick", "frames 6", "call GameManager ShowSkipLevelPopUp", "call SkipLevelPopUp SkipLevel_Yes", "frames 8");
        Assert.True(Active("StorePage"));
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevls"));
    }

    [Fact]
    public void Job27_TutorialStepsMoveOnOnlyByTheMatchingInput()
    {
        Fight(tutorialDone: false, frames: 20);
        // Neither a right tap 20 frames in nor a left tap moves the first step on; each later step
        // needs its own input, and 25 frames show the next prompt.
        Do("touch 1100 400", "frames 90");
        Assert.Equal("Tap On Screen Right To Hit", Text("textTuto"));
        Do("touch 100 400", "frames 25");
        Assert.Equal("Tap On Screen Right To Hit", Text("textTuto"));
        var steps = new (string touch, string next)[]
        {
            ("touch 1100 400", "Swipe Right"), ("touch 300 400 700 400", "Swipe RightUp"), ("touch 600 300 900 600", "Tap On Screen Left To Hit"),
            ("touch 100 400", "Swipe Left"), ("touch 700 400 300 400", "Swipe LeftUp"), ("touch 600 300 300 600", "Swipe Up"),
        };
        foreach (var (touch, next) in steps)
        {
            Do(touch, "frames 25");
            Assert.Equal(next, Text("textTuto"));
        }
        Assert.True(EnemyManager._instance.selectedEnemy.fromLeft);
        Assert.Equal("false", PlayerPrefs.GetString("tutoComplete"));
        // The last step's upward swipe saves the tutorial as done and leaves the tutorial enemy 5
        // units from the fighter.
        Do("touch 600 200 600 600", "frames 25");
        Assert.Equal("true", PlayerPrefs.GetString("tutoComplete"));
        Assert.Equal(5, Gap(Get<TutoEnemyCharacter>()), 3);
    }

    [Fact]
    public void Job28_MultiplayerHitsLowerTheHealthSlider()
    {
        Fight();
        KickSelected();
        Do("frames 6");
        // In multiplayer the kick lowers slider p1 by 0.1, leaves p2 full and adds no hit to the
        // one counted before.
        StaticVariables.multiPlayerGame = true;
        KickSelected();
        Do("frames 1");
        Assert.Equal(0.9f, Get<Slider>("p1").value, 3);
        Assert.Equal(1, Get<Slider>("p2").value);
        Assert.Equal(1, Game.currentHits);
    }

    [Fact]
    public void Job29_MusicFollowsThePages()
    {
        Start();
        // The music clip follows the page: menu, selection (looped), menu again after Back, then
        // the play area.
        AudioSource Music() => AudioManager._instance._bgAudio;
        Assert.Same(AudioManager._instance.MenuBg, Music().clip);
        Do("call MenuManager OnPlayClick", "call MenuManager OnTheme 0");
        Assert.Same(AudioManager._instance.SelectionBg, Music().clip);
        Assert.True(Music().loop);
        Do("call MenuManager OnThemeBack");
        Assert.Same(AudioManager._instance.MenuBg, Music().clip);
        Do("call MenuManager GamePlayButtonClick", "frames 6");
        Assert.Same(AudioManager._instance.playArea, Music().clip);
    }

    [Fact]
    public void Job30_FanSpinsAndThePieceBreaksOff()
    {
        Fight();
        // A rotation.y above 0.1 in size shows the fan has turned; Debris has no parent and
        // Piece's explosion force is 2000.
        Assert.True(Math.Abs(Get<HelicopterFan>().transform.rotation.y) > 0.1f);
        Assert.Null(Get<Transform>("Debris").parent);
        Assert.Equal(2000, Get<Rigidbody>("Piece").explosionForce);
    }
}
