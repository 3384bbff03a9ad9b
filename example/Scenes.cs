// The example host's scenes: Unity's scene files are not written, so each scene the scripts load is laid out here
// in code from the game's own components. Art (sprites, clips, meshes) is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// All four theme scene names map to the one Theme builder, so every theme gets the same
    /// layout; Engine.LoadScene only logs an error for a name that is not put here.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Loading"] = Loading;
        Engine.scenes["Menu"] = Menu;
        for (int i = 1; i <= 4; i++) Engine.scenes["Theme" + i] = Theme;
    }

    /// <summary>
    /// Every object in these scenes comes from here; x, y and z are set after parenting, so they
    /// are relative to the parent, and ui adds the RectTransform that Canvas and the play button's
    /// pivot need.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool ui = false)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject go = Obj(name, parent, ui: true);
        go.SetActive(active);
        return go;
    }

    static T Ui<T>(string name, GameObject parent) where T : Component => Ui(name, parent).AddComponent<T>();

    static GameObject Canvas()
    {
        GameObject canvas = Obj("Canvas", ui: true);
        ((RectTransform)canvas.transform).rect = new Rect(0, 0, Screen.width, Screen.height);
        return canvas;
    }

    static ForMenuAnimations Page(string name, GameObject parent, Pages page)
    {
        ForMenuAnimations anim = Ui<ForMenuAnimations>(name, parent);
        anim._page = page;
        return anim;
    }

    // Gives each named public field of the engine's types (all of them when none is named) an object of its type
    // under the field's name; arrays, sized beforehand, get one an element.
    static void Fill(Component c, GameObject parent, params string[] names)
    {
        // Only public instance fields are visited, so private and static fields, such as the
        // scripts' _instance, are never filled.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (names.Length > 0 && !names.Contains(f.Name)) continue;
            // A null array fails this test and goes to the else branch, where Make gives null for
            // an array type, so an array stays null unless the caller sizes it first, as Menu and
            // Theme do.
            if (f.FieldType.IsArray && f.GetValue(c) is Array array)
            {
                // Elements already set are kept and each empty slot gets an object named after the
                // field and its index: a three-slot stars array gets stars0, stars1 and stars2.
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(array.GetValue(i) ?? Make(f.FieldType.GetElementType(), f.Name + i, parent), i);
            }
            else if (f.GetValue(c) == null) f.SetValue(c, Make(f.FieldType, f.Name, parent));
        }
    }

    static object Make(Type type, string name, GameObject parent)
    {
        // A field typed outside the assembly that defines GameObject, such as string or int, gets
        // null and so keeps its old value.
        if (type.Assembly != typeof(GameObject).Assembly) return null;
        if (type == typeof(GameObject)) return Ui(name, parent);
        // A component field gets a new UI child of parent carrying that component, and the field
        // stores the component itself.
        if (typeof(Component).IsAssignableFrom(type)) return Ui(name, parent).AddComponent(type);
        // Other engine objects, such as clips and sprites, are assets: they are made detached from
        // any scene object and only named after the field.
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        return null;
    }

    static AudioManager Audio()
    {
        AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
        // Both sources are set before Fill, which fills only null fields, so they stay on the
        // manager's own object and Fill only adds a named AudioClip for each clip field.
        audio._camAudio = audio.gameObject.AddComponent<AudioSource>();
        audio._bgAudio = audio.gameObject.AddComponent<AudioSource>();
        Fill(audio, null);
        return audio;
    }

    /// <summary>The play timer, made once at the start as a first scene would: it keeps itself across scene loads.</summary>
    public static void Timer()
    {
        TimerScript timer = Obj("Timer").AddComponent<TimerScript>();
        Fill(timer, timer.gameObject);
    }

    static void Loading()
    {
        // The Loading scene is just a LevelProgress on a canvas; Buttons.LevelCompleteNext sets
        // LevelProgress.loadLevelName before loading it.
        LevelProgress progress = Ui<LevelProgress>("Loading", Canvas());
        Fill(progress, progress.gameObject);
    }

    static void Menu()
    {
        GameObject canvas = Canvas();
        GameObject menu = Obj("MenuManager");
        menu.AddComponent<UnlockSetter>();
        MenuUnlockElementCheck check = menu.AddComponent<MenuUnlockElementCheck>();
        // Twenty level records that grow with the index; integer division makes target run 2, 2,
        // 3, 3, 4 over each five, and i = 3 gives target 2 + 3 % 5 / 2 = 3, hits 16, reward 160
        // and time 75.
        check.levels = Enumerable.Range(0, 20)
            .Select(i => new levelsData { target = 2 + i % 5 / 2, hits = 10 + 2 * i, reward = 100 + 20 * i, time = 60 + 5 * i }).ToArray();
        check.strengthCosts = new[] { 100, 200, 400, 600, 800 };
        MenuManager mm = menu.AddComponent<MenuManager>();
        mm.menuPage = Page("MenuPage", canvas, Pages.Menu).gameObject;
        mm.themeSelctionPage = Page("ThemeSelectionPage", canvas, Pages.ThemeSelection).gameObject;
        mm.storePage = Page("StorePage", canvas, Pages.Store).gameObject;
        mm.settingsPage = Page("SettingsPage", canvas, Pages.Settings).gameObject;
        ForMenuAnimations upgrades = Page("UpgradePage", canvas, Pages.Upgrades);
        upgrades.UpgaradePopUp = Ui("UpgradePopUp", upgrades.gameObject, false);
        mm.upgradePage = upgrades.gameObject;
        mm.levelSelPage = Page("LevelSelectionPage", canvas, Pages.LevlSelection).gameObject;
        // These arrays are sized here because Fill only fills arrays that already exist; their
        // lengths decide how many objects it makes.
        mm.stars = new Image[3];
        mm._levelInfoTexts = new Text[4];
        mm.upgradeElements = new Image[5];
        mm.bodyUpgrades = new Sprite[5];
        // Each named Fill hangs the listed fields under one page, so those objects become that
        // page's children; the unnamed Fill at the end catches every field still null.
        Fill(mm, mm.menuPage, "Btn_UnlockAll", "exitPopUp", "storyUi", "bgimg", "playText");
        Fill(mm, mm.themeSelctionPage, "scrollVal", "themeName", "nextTheme", "preTheme");
        // mm.scrollVal comes from the Fill just above, so that call must come first; the theme
        // lock texts and textures then go inside it.
        Fill(mm, mm.scrollVal, "theme2LockText", "theme3LockText", "theme4LockText", "theme2LockTex", "theme3Tex", "theme4Tex");
        foreach (Text lockText in new[] { mm.theme2LockText, mm.theme3LockText, mm.theme4LockText }) lockText.transform.localScale = Vector3.zero;
        Fill(mm, Ui("LevelNumber", mm.levelSelPage), "levelNo");
        Fill(mm, Ui("LevelInfo", mm.levelSelPage), "_levelInfoTexts");
        Fill(mm, mm.levelSelPage, "stars", "levelInfoPlay", "playFromLevelSel", "nextLevel", "preLevel");
        Fill(mm, mm.settingsPage, "settignImage", "CreditText", "soundTarget");
        mm.CreditText.color = new Color(1, 1, 1, 0);
        Fill(mm, mm.upgradePage, "upgradeFill", "upgradeElements", "upgradeCost", "equipText", "upgradeBtn", "equipBtn", "Btn_Buy");
        Fill(mm, canvas);
        AudioManager audio = Audio();
        audio.ChangeSound(audio.MenuBg); // the Menu scene's music plays on load

        WelcomeBonus welcome = Ui<WelcomeBonus>("WelcomeBonus", canvas);
        welcome.WelcomeObj = welcome.gameObject;
        FightingFacts facts = Ui<FightingFacts>("SharePanel", canvas);
        Fill(facts, facts.gameObject);
        facts.RewardObj.SetActive(false);
        Obj("MenuCharacter", Obj("MenuStage", null, 0, 0, 10)).AddComponent<MenuCharacter>();
        SetValue slider = Ui<SetValue>("Slider", canvas);
        slider.TargetObj = Ui("SliderHandle", slider.gameObject);
        MoveUiBaseCanvas title = Ui<MoveUiBaseCanvas>("Title", mm.menuPage);
        title.effect = MoveUiBaseCanvas.EffectType.left;
        title.time = 0.5f;
        ButtonMovement play = Ui<ButtonMovement>("PlayButton", mm.menuPage);
        ((RectTransform)play.transform).pivot = new Vector2(1, 0.5f);
        play.xDir = play.fromLeft = true;
        play.time = 0.5f;
    }

    static void Theme()
    {
        GameObject canvas = Canvas();
        GameObject game = Obj("GameManager");
        GameObject levelsObj = Obj("LevelsManager");
        GameManager gm = game.AddComponent<GameManager>();
        UiManager ui = game.AddComponent<UiManager>();
        ui.levelComplete = Page("LevelComplete", canvas, Pages.levelComplete);
        ui.levelFail = Page("LevelFail", canvas, Pages.levelFail);
        ui.levelfailvideo = Page("LevelFailVideo", canvas, Pages.levelFail);
        ui.stars = new Image[3];
        ui.levelCompleteStars = new Image[3];
        ui.levelsStartText = new GameObject[4];
        ui._allImages = new Image[3];
        ui.playAreaUi = Ui("PlayArea", canvas);
        // Complete-screen fields go under the LevelComplete page; the unnamed Fill next puts every
        // other engine-typed UiManager field still null, the pause, exit and story panels
        // included, under PlayArea.
        Fill(ui, ui.levelComplete.gameObject, "levelCompleteStars", "levlCompTarget", "levlCompTime", "levelCompHits", "levelCompreward", "totalScoreVal");
        Fill(ui, ui.playAreaUi);
        // Fill makes active objects, so the start texts, tip images and the three panels are
        // switched off here; each must have been made by the Fills above, or these lines throw on
        // null.
        foreach (GameObject text in ui.levelsStartText) text.SetActive(false);
        foreach (Image tip in ui._allImages) tip.enabled = false;
        ui.pauseUi.SetActive(false);
        ui.exitUi.SetActive(false);
        ui.storyUi.SetActive(false);

        // The effects are templates out of the live scene; only copies made by Instantiate run.
        gm._hitParticle = Particle("HitParticle");
        gm._hitParticle1 = Particle("HitParticle1");
        gm._specialHitEffect = Particle("SpecialHitEffect");
        gm.scorePopUpeffect = Particle("ScorePopUp");
        // These components are added after the popup became a prefab, so they travel into each
        // copy but never wake on the template.
        gm.scorePopUpeffect.AddComponent<TextMesh>();
        gm.scorePopUpeffect.AddComponent<ScoreParticle>();
        gm.SkipLevelPopUp = Ui("SkipLevelPopUp", canvas, false);
        gm.SkipLevelPopUp.AddComponent<SkipLevel>();
        gm.GameOverPopUp = Ui("GameOverPopUp", canvas, false);
        Obj("Buttons").AddComponent<Buttons>();
        Audio();
        Obj("Main Camera").AddComponent<CameraEffect>().target = Obj("CameraTarget", null, 0, 2, 30);
        Obj("Cam1Pos", null, 0, 3, -10);
        Obj("Cam1Pos (1)", null, 0, 4, -12);
        Obj("Cam1Pos (2)", null, 0, 5, -14);

        LevelsManager levels = levelsObj.AddComponent<LevelsManager>();
        levels.camPos = new GameObject[3];
        // Five start points 20 units apart on x: StartPos1 at 0 up to StartPos5 at 80.
        levels.startPos = Enumerable.Range(0, 5).Select(i => Obj("StartPos" + (i + 1), null, 20 * i)).ToArray();
        levels.currentplayer = Enumerable.Range(0, 8).Select(Fighter).ToArray();
        levels.levls = Enumerable.Range(0, 5).Select(Layout).ToArray();
        levels.nextEnemyCount = new int[0];

        EnemyManager enemies = Obj("EnemyManager").AddComponent<EnemyManager>();
        // Seven enemy templates, one for each enemyType value that Layout's (k + j) % 7 can
        // produce, 0 to 6.
        enemies._enemisPrefab = Enumerable.Range(0, 7).Select(Enemy).ToArray();
        enemies._enemies = new List<EnemyCharacter>();

        TutorialManager tuto = Obj("TutoRilal").AddComponent<TutorialManager>();
        Fill(tuto, tuto.gameObject);
        tuto.texts = new string[0];
        // selectedLevel % 5 picks one of the five start points: selectedLevel 7 uses StartPos3 at
        // x 40, so the tutorial enemy starts at x 32, 8 units to its left.
        Vector3 start = levels.startPos[StaticVariables.selectedLevel % 5].transform.position;
        GameObject tutoEnemy = Obj("TutoEnemy", tuto.gameObject, start.x - 8);
        tutoEnemy.AddComponent<CharacterController>();
        TutoEnemyCharacter walker = tutoEnemy.AddComponent<TutoEnemyCharacter>();
        Meshes(walker.gameObject, out walker.weapon, out walker.mainMesh, out walker.extraMesh);
        // GetInt gives 0 for an unsaved key, so with no saved choice the walker's player is
        // Player0.
        walker.player = levels.currentplayer[PlayerPrefs.GetInt("CurrentPlayer")].transform;
        walker.speed = 3;
        walker.distance = 5;
        walker.minDistancePlayer = 1.2f;

        Obj("SwipeInput").AddComponent<NewSwipeScript>();
        Obj("SwipeInput2").AddComponent<SwipeScript>().gameObject.SetActive(false);
        Obj("EventSystem").AddComponent<EventSystem>();
        UIManagerMultiPlayer multi = Ui<UIManagerMultiPlayer>("MultiPlayerUI", canvas);
        Fill(multi, multi.gameObject);
        multi.p1.value = multi.p2.value = 1;
        Obj("HelicopterFan", null, 5, 10, 20).AddComponent<HelicopterFan>().speed = 90;
        Obj("Piece", Obj("Debris", Obj("Building", null, -10, 0, 20))).AddComponent<Test>().gameObject.AddComponent<Rigidbody>();
    }

    static GameObject Particle(string name)
    {
        // Built like any object, then taken with its children out of the live list, so it stays a
        // template that only Instantiate copies bring to life.
        GameObject particle = Obj(name);
        Engine.Prefab(particle);
        return particle;
    }

    static void Meshes(GameObject owner, out MeshFilter weapon, out GameObject mainMesh, out GameObject extraMesh)
    {
        // All four parts hang at the owner's origin; the Model child carries the Animator and the
        // Body the Renderer.
        weapon = Obj("Weapon", owner).AddComponent<MeshFilter>();
        mainMesh = Obj("Body", owner);
        mainMesh.AddComponent<Renderer>();
        extraMesh = Obj("Extra", owner);
        Obj("Model", owner).AddComponent<Animator>();
    }

    // A fighter: its body collider on the root, a hand and a leg reaching out in front (local z), an animated model.
    static GameObject Fighter(int index)
    {
        GameObject fighter = Obj("Player" + index);
        // The tag is set before the limbs so Limb reads it: a fighter's HandCollider gets enemy
        // false.
        fighter.tag = "Player";
        CharacterController body = fighter.AddComponent<CharacterController>();
        // Centred one unit up with the default height of 2, the body spans from the ground to two
        // units.
        body.center = new Vector3(0, 1, 0);
        body.radius = 0.4f;
        CharacterControl control = fighter.AddComponent<CharacterControl>();
        control.handCollider = Limb("Hand", fighter, false, 1.2f, 0.7f, 0.6f);
        control.legCollider = Limb("Leg", fighter, true, 0.8f, 0.9f, 0.8f);
        Obj("Model", fighter).AddComponent<Animator>().gameObject.AddComponent<ForAnimationEvent>();
        fighter.SetActive(false);
        return fighter;
    }

    static BoxCollider Limb(string name, GameObject owner, bool leg, float y, float z, float length)
    {
        GameObject limb = Obj(name, owner, 0, y, z);
        BoxCollider c = limb.AddComponent<BoxCollider>();
        c.size = new Vector3(0.3f, 0.3f, length);
        // Starts disabled; CharacterControl.SetColliders enables it for 0.2 seconds per attack.
        c.enabled = false;
        HandCollider hand = limb.AddComponent<HandCollider>();
        hand.leg = leg;
        // Read from the owner's tag, so the owner must be tagged before Limb is called.
        hand.enemy = owner.tag == "Enemy";
        return c;
    }

    // Level k: 3 + k / 2 enemies, from the right and the left in turn. LevelsManager.After leaves out the last creator
    // and those of the fighter's own type; the first two differ in type, so one of them always stays.
    static GameObject Layout(int k)
    {
        GameObject layout = Obj("Level" + (k + 1));
        for (int j = 0; j < 3 + k / 2; j++)
        {
            EnemyCreator creator = Obj("EnemyCreator" + (j + 1), layout).AddComponent<EnemyCreator>();
            // Level k = 2 (Level3) gets 3 + 1 = 4 creators of types 2, 3, 4 and 5.
            creator._type = (enemyType)((k + j) % 7);
            creator.fromRight = j % 2 == 0;
            creator.hitPower = 5 + k;
            creator.canGoBackFor = 1;
            creator.waitTime = 1;
        }
        layout.SetActive(false);
        return layout;
    }

    // An enemy: tagged "Enemy", its body collider, one hand that reaches the fighter at minDistancePlayer and a guard hand.
    static GameObject Enemy(int type)
    {
        GameObject enemy = Obj("Enemy" + (type + 1));
        enemy.tag = "Enemy";
        CharacterController body = enemy.AddComponent<CharacterController>();
        body.center = new Vector3(0, 1, 0);
        EnemyCharacter character = enemy.AddComponent<EnemyCharacter>();
        character.speed = 4;
        character.minDistancePlayer = 1.2f;
        character.waitTime = 1;
        character.weaponIsThere = type == 6;
        character.handcollider1 = Limb("Hand1", enemy, false, 1.2f, 0.8f, 0.6f);
        character.handCollider2 = Limb("Hand2", enemy, false, 1.6f, 0.3f, 0.6f);
        Meshes(enemy, out character.weapon, out character.mainMesh, out character.extraMesh);
        // Made a prefab only after its limbs and meshes exist, so Prefab's walk takes them out of
        // the live scene too.
        Engine.Prefab(enemy);
        return enemy;
    }
}
