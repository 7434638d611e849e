/*
 * Builds every scene in code as builder methods handed to Engine.AddScene: Menu for index 0 and
 * the same Level builder for indices 1 to 6, so all levels share one layout. Each builder makes
 * objects through Obj and the other helpers, then links components by assigning fields and adding
 * EventDelegate calls to click and finish lists. Interface layers are parked at a 1000-unit offset
 * and moved in by a disabled TweenPosition; those given the TweenManager also call it when a slide
 * finishes. Level positions come from the public layout constants, which run down from the start
 * at y 40 to the exit at y -130.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes built in code, as the scene files and the inspector set them up: scene 0 the
/// menu, scenes 1 to 6 the levels. Art is blank: sprites and clips are named stand-ins.
/// </summary>
public static class Scenes
{
    public const int Levels = 6;

    // Level layout in world units: the ball falls from the start past the benders to the exit.
    public static readonly Vector3 StartPoint = new Vector3(0, 40, 0);
    /// <summary>
    /// The limits bracket the course: the ball starts 10 units under the upper limit and the exit
    /// sits 20 above the bottom one; the walls stand 24.5 either side of the centre line, at y -50.
    /// </summary>
    public const float UpperLimit = 50, BottomLimit = -150, WallX = 24.5f;
    /// <summary>
    /// The pieces step down in 20-unit rows from y 20 to y -100, the first three alternating
    /// between x 5 and x -5, then the exit at y -130.
    /// </summary>
    public static readonly Vector3 PushPull = new Vector3(5, 20, 0);
    public static readonly Vector3 Swing = new Vector3(-5, 0, 0);
    public static readonly Vector3 Momentum = new Vector3(5, -20, 0);
    public static readonly Vector3 Directional = new Vector3(0, -40, 0);
    public static readonly Vector3 Plank = new Vector3(-10, -60, 0), PlankEnd = new Vector3(10, -60, 0);
    public static readonly Vector3 Bubble = new Vector3(0, -80, 0);
    public static readonly Vector3 FaceColumn = new Vector3(0, -100, 0);
    public static readonly Vector3 Exit = new Vector3(0, -130, 0);
    /// <summary>
    /// Handed to the ball's velocity clamp in Ball().
    /// </summary>
    public const float MaxBallSpeed = 20;

    // Interface: a menu is in place at its local origin; out of view it waits at one of these.
    static readonly Vector3 In = Vector3.zero;
    /// <summary>
    /// Above and Below lie 1000 units out on y and Right 1000 on x; none is exactly zero, so
    /// Program reports a parked menu as off screen.
    /// </summary>
    static readonly Vector3 Above = new Vector3(0, 1000, 0), Below = new Vector3(0, -1000, 0);
    static readonly Vector3 Right = new Vector3(1000, 0, 0);

    /// <summary>Registers the menu and the levels; call again after Engine.Reset.</summary>
    public static void Register()
    {
        // Scene indices follow the order of the AddScene calls: the menu first, then six copies of
        // the level builder.
        Engine.AddScene(Menu);
        for (int i = 1; i <= Levels; i++) Engine.AddScene(Level);
    }

    static void Menu()
    {
        // Shared comes first in both builders, so the tween manager exists before any button or
        // slide refers to it.
        TweenManager tweens = Shared();
        new GameObject("Ball"); // menu art, looked up by TweenManager.Start
        new GameObject("LoadingScreen").AddComponent<LoadingScreen>();

        Camera camera = Obj("MenuCamera", null, "MainCamera").AddComponent<Camera>();
        TranslatingInterfaceObjects title = Obj("Title", null, null, 0, 16).AddComponent<TranslatingInterfaceObjects>();
        title.camera = camera;
        title.endingPos = new Vector2(0, 700); // bobs between screen y 667 and 700
        title.speed = 20;

        GameObject main = Obj("MainMenuPanel", null, "MainMenuPanel");

        GameObject levels = Obj("LevelsPanel");
        // The levels panel's collider starts disabled, so it does not block its own level buttons
        // while the panel is at rest.
        levels.AddComponent<Collider>().enabled = false;
        // Made at Right, the panel is off screen until the Play tween slides it to the origin.
        TweenPosition levelsTween = Slide(levels, Right, In, tweens);
        LevelPanels panels = levels.AddComponent<LevelPanels>();
        panels.starEmpty = Art("star_empty");
        panels.starFull = Art("star_full");
        panels.backgroundUnlockedLvl = Art("level_unlocked");
        panels.backgroundLockedLvl = Art("level_locked");

        // Play hides the main panel and slides the levels in, Back slides them out and shows it again;
        // the tween turns back each time it ends, and the panel's collider blocks clicks while it moves.
        InterfaceNavigationButton play = Navigation(Button("Play", main), levelsTween);
        // Play and Back share levelsTween, so one tween carries the panel in and back out.
        play.disableColl = true;
        play.objectToDisable = main;
        InterfaceNavigationButton back = Navigation(Button("Back", levels), levelsTween);
        back.disableColl = true;
        back.objectToEnable = main;
        // The paging buttons call LevelPanels directly, with no tween.
        Button("NextPanel", levels, Call(panels, "NextPanel"));
        Button("PreviousPanel", levels, Call(panels, "PreviousPanel"));

        // Two panels of three level buttons; the slots show the stars and deaths of the panel shown.
        for (int p = 0; p < 2; p++)
        {
            GameObject panel = Obj("Panel_" + (p + 1), levels);
            panels.panels.Add(panel);
            for (int i = 1; i <= 3; i++)
            {
                // p * 3 + i numbers the buttons across panels: panel 2's second button is Level_5.
                GameObject level = Obj("Level_" + (p * 3 + i), panel);
                LevelLoadingButton loader = level.AddComponent<LevelLoadingButton>();
                loader.mainMenuTweener = levelsTween;
                // Each level button both calls LoadLevel and plays the levels tween, and its
                // loader also holds that tween.
                Button(level, Call(loader, "LoadLevel"));
                Navigation(level, levelsTween);
            }
        }
        // Three slots each of stars, deaths label and background, filled for whichever panel is
        // shown; the star slots start with the empty star.
        for (int i = 1; i <= 3; i++)
        {
            panels.starGrid.Add(StarGrid("Stars_" + i, levels, panels.starEmpty));
            panels.deathGrid.Add(Obj("Deaths_" + i, levels).AddComponent<UILabel>());
            panels.backgroundLvlpanelGrid.Add(Obj("LevelBackground_" + i, levels).AddComponent<UI2DSprite>());
        }

        VolumeButtons(main);
        Button("DeleteData", main).AddComponent<DeleteDataButton>();
        Button("Exit", main).AddComponent<Exit_Button>();

        // The Theme button calls ChangeTheme, and the menu background carries its second-theme
        // sprite in a ThemeSpriteChanger.
        ThemeManager themes = new GameObject("ThemeManager").AddComponent<ThemeManager>();
        Button("Theme", main, Call(themes, "ChangeTheme"));
        GameObject background = new GameObject("MenuBackground");
        background.AddComponent<SpriteRenderer>().sprite = Art("background_theme1");
        background.AddComponent<ThemeSpriteChanger>().theme2Sprite = Art("background_theme2");

        // The managers kept across scenes, made once by the Instantiator.
        GameObject stats = Engine.Prefab("LevelStatisticsManager");
        // Tag and components go on the prefab itself, so every instance made from it carries them,
        // the achievements link included.
        stats.tag = "LevelStatisticsManager";
        AchievementsManager achievements = stats.AddComponent<AchievementsManager>();
        stats.AddComponent<LevelStatisticsManager>().achievementsManager = achievements;
        stats.AddComponent<CloseApplication>();
        Instantiator instantiator = new GameObject("Instantiator").AddComponent<Instantiator>();
        instantiator.levelStatsManagerPrefab = stats;
        // The ads and music prefabs are built by helpers below and handed to the Instantiator
        // along with the stats manager.
        instantiator.adsManagerPrefab = AdsPrefab();
        instantiator.levelMusic = MusicPrefab();
        // The VisitUs button makes two calls on the Instantiator, in list order.
        Button("VisitUs", main, Call(instantiator, "VisitUs"), Call(instantiator, "AchievVisitUs"));
    }

    static void Level()
    {
        TweenManager tweens = Shared();
        Obj("GemManager", null, "GemManager").AddComponent<LP_Gems>();
        new GameObject("FpsDisplay").AddComponent<FpsDisplay>();

        // The course markers are tagged objects at the layout heights; only the walls below get
        // Collider2D components.
        Obj("StartingPoint", null, "StartingPoint", StartPoint.x, StartPoint.y);
        Obj("UpperLimit", null, "UpperLimit", 0, UpperLimit);
        Obj("BottomLimit", null, "BottomLimit", 0, BottomLimit);
        Obj("LeftWall", null, "Wall", -WallX, -50).AddComponent<Collider2D>();
        Obj("RightWall", null, "Wall", WallX, -50).AddComponent<Collider2D>();
        Obj("LevelGraphics", null, "LevelGraphics");
        // The camera starts level with the start point, at y 40.
        GameObject camera = Obj("MainCamera", null, "MainCamera", 0, StartPoint.y);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMovement>();

        BackgroundGenerator backgrounds = Obj("BackgroundGenerator", null, "BackgroundGenerator").AddComponent<BackgroundGenerator>();
        backgrounds.background_1 = Picture("Background_1", null, "gradient", 0, StartPoint.y).transform;
        // The second gradient sits 48 units lower, at y -8.
        backgrounds.background_2 = Picture("Background_2", null, "gradient", 0, StartPoint.y - 48).transform;
        backgrounds.backgroundBush = Picture(Engine.Prefab("Bush"), "bush");
        backgrounds.faces.Add(Picture(Engine.Prefab("HappyFace"), "face_happy"));
        backgrounds.faces.Add(Picture(Engine.Prefab("MediumFace"), "face_medium"));
        // The cloud runs from x -20 to x 20 along +x at speed 2, and is also listed with the
        // background generator.
        MovingClouds cloud = Picture("Cloud", null, "cloud", -20, 30).AddComponent<MovingClouds>();
        cloud.endingPos = new Vector2(20, 30);
        cloud.orientation = new Vector2(1, 0);
        cloud.direction = 1;
        cloud.speed = 2;
        backgrounds.clouds.Add(cloud.gameObject);

        // Ball() builds the tagged level ball that Program.Ball and the status line read.
        Ball();
        GameObject splash = new GameObject("HitSplash");
        splash.AddComponent<Animator>();
        splash.AddComponent<HitSplash>();
        GameObject manager = Obj("LevelManager", null, "LevelManager");
        MenuActivation menus = manager.AddComponent<MenuActivation>();
        manager.AddComponent<TutorialManager>();

        // Interface: the layer behind menus, then the menus.
        GameObject behind = Obj("BehindLayer", null, "BehindLayer");
        // Its collider starts disabled, as on the levels panel.
        behind.AddComponent<Collider>().enabled = false;
        // The fade runs from clear to 0.7 alpha in 0.3 seconds; value starts at 0 so the layer is
        // clear before the first play, and the finish call passes the tween itself to
        // SetValueToBackAlpha.
        TweenAlpha fade = behind.AddComponent<TweenAlpha>();
        fade.from = fade.value = 0;
        fade.to = 0.7f;
        fade.duration = 0.3f;
        fade.enabled = false;
        fade.onFinished.Add(Call(tweens, "SetValueToBackAlpha", fade));
        behind.AddComponent<InterfaceMovement>().tweener = fade;

        GameObject bar = StatsBar();
        // Pause calls ToggleOptionsMenu on the level manager's MenuActivation.
        Button("Pause", bar, Call(menus, "ToggleOptionsMenu"));
        EnableEveryplay record = Button("Record", bar).AddComponent<EnableEveryplay>();
        // The record-on sprite starts disabled.
        record.enableSprite = Sprite2D("RecordOn", bar, "record_on");
        record.enableSprite.enabled = false;
        // The tutorial gets the stats bar's slide so its Continue button can bring the bar in.
        Tutorial(tweens, bar.GetComponent<TweenPosition>());
        // The menus are built after the stats bar, the fade and the record button they refer to.
        OptionsMenu(record);
        EndLevelMenu(tweens, fade, record);
        AvoidDeathMenu(tweens, fade);
        AdMenus(tweens, fade, menus);

        // One bender of each kind along the fall.
        Push_PullBender pushPull = Bender<Push_PullBender>("Push_PullBender", "PushPullRange", PushPull);
        Picture("Eye", pushPull.gameObject, "eye").AddComponent<Push_PullBenderEye>();
        SwingBender swing = Bender<SwingBender>("SwingBender", "SwingRange", Swing);
        // Only the swing bender gets a spring joint and a one-second cool-down.
        swing.gameObject.AddComponent<SpringJoint2D>();
        swing.coolDown = 1;
        Bender<MomentumBender>("MomentumBender", "MomentumRange", Momentum);

        GameObject arrows = Obj("DirectionalBenders", null, null, Directional.x, Directional.y);
        GameObject arrow = Obj("DirectionalBender", arrows);
        arrows.transform.eulerAngles = new Vector3(0, 0, 270); // the arrow launches along +x
        // The arrow sits at its rotated parent's origin, y -40, as a trigger with a force of 300.
        arrow.AddComponent<Collider2D>().isTrigger = true;
        Sounds<SoundEffectsBender>(arrow, "launch");
        arrow.AddComponent<DirectionalBender>().force = 300;

        GameObject plank = Picture("Plank", null, "plank", Plank.x, Plank.y);
        // Tagged Wall like the side walls, so a lookup by that tag, such as the hit command's, may
        // return the plank instead of a side wall.
        plank.tag = "Wall";
        plank.AddComponent<Collider2D>();
        // The plank moves from x -10 toward x 10 at y -60, speed 4.
        TranslatingPlanks moving = plank.AddComponent<TranslatingPlanks>();
        moving.endingPos = PlankEnd;
        moving.orientation = new Vector2(1, 0);
        moving.direction = 1;
        moving.speed = 4;

        GameObject bubble = Picture("AntiGravBubble", null, "bubble", Bubble.x, Bubble.y);
        bubble.AddComponent<Collider2D>().isTrigger = true;
        AntiGravBubble pulse = bubble.AddComponent<AntiGravBubble>();
        pulse.XscaleTarget = 1.5f;
        pulse.stepPulse = 1;

        FaceRand faces = Obj("FaceColumn", null, null, FaceColumn.x, FaceColumn.y).AddComponent<FaceRand>();
        faces.happyFaceList = new List<Sprite> { Art("face_happy_1"), Art("face_happy_2") };
        faces.mediumFaceList = new List<Sprite> { Art("face_medium_1"), Art("face_medium_2") };
        foreach (string side in new[] { "LeftLimit", "RightLimit" })
        {
            // Two limit columns stand 20 units either side of the face column, each holding four
            // disabled face renderers at local y 0, 5, 10 and 15.
            GameObject limit = Obj(side, faces.gameObject, null, side == "LeftLimit" ? -20 : 20, 0);
            for (int i = 0; i < 4; i++) Obj("Face_" + (i + 1), limit, null, 0, i * 5).AddComponent<SpriteRenderer>().enabled = false;
        }

        // The exit trigger at y -130 carries EndObjective and a spiral picture.
        GameObject exit = Obj("Exit", null, null, Exit.x, Exit.y);
        exit.AddComponent<Collider2D>().isTrigger = true;
        Picture("Spiral", exit, "exit_spiral");
        exit.AddComponent<EndObjective>();
    }

    // ---- objects both kinds of scene hold ----

    /// <summary>The tween manager, the audio manager with its sources and the frame rate target.</summary>
    static TweenManager Shared()
    {
        GameObject audio = Obj("AudioManager", null, "AudioManager");
        AudioManager sound = audio.AddComponent<AudioManager>();
        // Five audio sources end up on one object: three pooled, then one each for the ball and
        // the benders.
        for (int i = 0; i < 3; i++) sound.aSourcePool.Add(audio.AddComponent<AudioSource>());
        sound.ballAudioSource = audio.AddComponent<AudioSource>();
        sound.benderAudioSource = audio.AddComponent<AudioSource>();
        new GameObject("TargetFps").AddComponent<TargetFps>();
        return Obj("TweenManager", null, "TweenManager").AddComponent<TweenManager>();
    }

    static GameObject AdsPrefab()
    {
        GameObject ads = Engine.Prefab("AdsManager");
        ads.tag = "AdsManager";
        ads.AddComponent<LP_AdsManager>();
        return ads;
    }

    static GameObject MusicPrefab()
    {
        GameObject music = Engine.Prefab("LevelMusic");
        music.tag = "LevelMusic";
        AudioSource source = music.AddComponent<AudioSource>();
        // The music source loops its half-second clip.
        source.clip = Clip("music");
        source.loop = true;
        music.AddComponent<MusicManager>();
        return music;
    }

    /// <summary>Sound and music toggles, each with the sprite that shows it on.</summary>
    static void VolumeButtons(GameObject parent)
    {
        // The same pair of toggles is built under the main menu and under the pause menu, each
        // pair with its own on-sprites.
        Button("SoundButton", parent).AddComponent<SoundEffectsVolume>().enableSprite = Sprite2D("SoundOn", parent, "sound_on");
        Button("MusicButton", parent).AddComponent<MusicVolume>().enableSprite = Sprite2D("MusicOn", parent, "music_on");
    }

    // ---- level pieces ----

    static void Ball()
    {
        GameObject ball = Obj("Ball", null, "Ball", StartPoint.x, StartPoint.y);
        ball.AddComponent<Rigidbody2D>().isKinematic = true; // held until BallLife lets it fall
        ball.AddComponent<Collider2D>();
        ball.AddComponent<Animator>();
        ball.AddComponent<ConnectionReceiver>();
        ball.AddComponent<BenderControls>();
        Sounds<SoundEffectsBall>(ball, "ball_hit", "ball_death", "ball_release");

        // The trail's template is a prefab with a half-scale TrailPoint and a dot picture; points
        // are laid one unit apart and live one second.
        GameObject point = Engine.Prefab("TrailPoint");
        point.AddComponent<TrailPoint>().scale = 0.5f;
        Picture("Dot", point, "trail_dot");
        TrailMaker trail = ball.AddComponent<TrailMaker>();
        trail.template = point;
        trail.beetweenPointsDistance = 1;
        trail.lifeTime = 1;

        BallCustomSettings settings = ball.AddComponent<BallCustomSettings>();
        // Velocity clamping is on, capped at MaxBallSpeed, 20.
        settings.clampedVelocity = true;
        settings.maxVelocityMagnitude = MaxBallSpeed;
        // The line renderer starts off, so Program's look command reports 'line off' for it.
        ball.AddComponent<LineRenderer>().enabled = false;
        ball.AddComponent<LineRendering>();
        // BallLife marks this as the ball whose lives, stars and deaths the status line prints.
        ball.AddComponent<BallLife>();
    }

    /// <summary>A bender with its inactive ray and glow and a trigger child for its range.</summary>
    static T Bender<T>(string name, string range, Vector3 position) where T : BaseBender, new()
    {
        // The bender is a root object at the given position; its ray and glow are children left
        // inactive.
        GameObject bender = Obj(name, null, null, position.x, position.y);
        bender.AddComponent<Animator>();
        Sounds<SoundEffectsBender>(bender, "bender_catch", "bender_act", "bender_release");
        GameObject ray = Picture("Ray", bender, "ray");
        // The ray is half as wide as its picture.
        ray.transform.localScale = new Vector3(0.5f, 1, 1);
        ray.AddComponent<BenderRay>();
        ray.SetActive(false);
        GameObject glow = Picture("ActivationGlow", bender, "glow");
        glow.AddComponent<ActivationGlow>();
        glow.SetActive(false);
        GameObject trigger = Obj(range, bender);
        trigger.AddComponent<Collider2D>().isTrigger = true;
        trigger.AddComponent<ProximityDetector>();
        // The bender component is added last and returned, so the caller can set its fields.
        return bender.AddComponent<T>();
    }

    /// <summary>The bar on top: level, deaths and stars. It waits out of view until the tutorial
    /// lets it slide in.</summary>
    static GameObject StatsBar()
    {
        // The bar's star grid starts with full stars, where the levels panel's starts with empty
        // ones.
        GameObject bar = Obj("StatsBar", null, "StatsBar");
        StatsBar stats = bar.AddComponent<StatsBar>();
        stats.starFull = Art("star_full");
        stats.starEmpty = Art("star_empty");
        stats.levelDisplay = Obj("LevelLabel", bar).AddComponent<UILabel>();
        stats.deathDisplay = Obj("DeathsLabel", bar).AddComponent<UILabel>();
        stats.statsStarGrid = StarGrid("Stars", bar, stats.starFull);
        // This slide gets no TweenManager, so it is not turned back when it finishes.
        Slide(bar, Above, In, null);
        return bar;
    }

    /// <summary>The tutorial panel with a page for each level that teaches something; Continue slides
    /// it away, lets time run and brings in the stats bar.</summary>
    static void Tutorial(TweenManager tweens, UITweener statsBarSlide)
    {
        GameObject tutorial = Obj("TutorialPanel", null, "TutorialPanel");
        // Collider disabled, as on the levels panel; the panel waits 1000 units below the origin.
        tutorial.AddComponent<Collider>().enabled = false;
        TweenPosition slide = Slide(tutorial, Below, In, tweens);
        TutorialPanel panel = tutorial.AddComponent<TutorialPanel>();
        panel.statsBarTweener.Add(statsBarSlide);
        // Each page starts inactive and is listed in this order.
        foreach (string page in new[] { "1", "2", "4", "6" })
        {
            GameObject go = Obj(page, tutorial);
            go.SetActive(false);
            panel.tutorials.Add(go);
        }
        InterfaceMovement movement = tutorial.AddComponent<InterfaceMovement>();
        movement.tweener = slide;
        panel.tutorialPanel = movement;
        // Continue calls ActivateStatsBar, moves the panel with its slide and sets the time scale
        // to 1.
        panel.continueButton = Navigation(Button("Continue", tutorial, Call(panel, "ActivateStatsBar")));
        panel.continueButton.parentToMove = slide;
        panel.continueButton.modifyTimescale = true;
        panel.continueButton.timeScale = 1;
    }

    /// <summary>The pause menu: back, sound and music toggles, the recording community page. It must
    /// be found by MenuActivation.Awake, then hides once the scene is loaded.</summary>
    static void OptionsMenu(EnableEveryplay record)
    {
        GameObject options = Obj("OptionsMenu", null, "OptionsMenu");
        Button("Back", options).AddComponent<BackButton>();
        VolumeButtons(options);
        Button("Community", options, Call(record, "EveryplayCOM"));
        // Unlike the slid menus, this one is built at the origin with no tween, so Program shows
        // it whenever it is active; HiddenOnStart deactivates it.
        options.AddComponent<HiddenOnStart>();
    }

    static void EndLevelMenu(TweenManager tweens, TweenAlpha fade, EnableEveryplay record)
    {
        GameObject menu = Obj("EndLevelMenu", null, "EndLevelMenu");
        // The end-level, avoid-death and ad menus keep their colliders enabled, unlike the levels
        // and tutorial panels.
        menu.AddComponent<Collider>();
        TweenPosition slide = Slide(menu, Above, In, tweens);
        EndLevelMenu end = menu.AddComponent<EndLevelMenu>();
        end.starEmpty = Art("star_empty");
        end.starFull = Art("star_full");
        end.starGrid = StarGrid("Stars", menu, end.starFull);

        // The share button's collider starts off, so Program's click refuses it with 'its collider
        // is off'.
        Button("EveryplayButton", menu, Call(record, "EveryplayShare")).collider.enabled = false;
        Button("Watch", menu, Call(record, "EveryplayWatch"));
        Button("NextLevel", menu).AddComponent<NextLevelButton>();
        Button("MainMenu", menu).AddComponent<MainMenuButton>();
        GameObject retry = Button("Retry", menu);
        RetryButton again = retry.AddComponent<RetryButton>();
        // Retry's onClick list runs the star reset and then the menu deactivation; its navigation
        // plays the menu's slide, then the fade.
        retry.GetComponent<UIButton>().onClick.Add(Call(again, "EndLevelMenuResetStars"));
        retry.GetComponent<UIButton>().onClick.Add(Call(again, "DeactivateEndMenu"));
        Navigation(retry, slide, fade).disableColl = true;
    }

    static void AvoidDeathMenu(TweenManager tweens, TweenAlpha fade)
    {
        GameObject menu = Obj("AvoidDeathMenu", null, "AvoidDeathMenu");
        menu.AddComponent<Collider>();
        TweenPosition slide = Slide(menu, Above, In, tweens);
        GameObject revive = Button("Revive_Button", menu);
        revive.AddComponent<BuyButton>();
        // Revive plays the same slide and fade as Retry, with a BuyButton attached.
        Navigation(revive, slide, fade).disableColl = true;
        // No: the menu leaves, no menu is up any more, and the ball dies.
        InterfaceNavigationButton no = Navigation(Button("No_Button", menu, Call(tweens, "ActivateBallDeath")), slide, fade);
        no.disableColl = true;
        no.changeMenuState = true;
    }

    /// <summary>The offer of a rewarded ad, and the thanks once it was watched.</summary>
    static void AdMenus(TweenManager tweens, TweenAlpha fade, MenuActivation menus)
    {
        GameObject offer = Obj("InterfaceAd", null, "InterfaceAd");
        offer.AddComponent<Collider>();
        TweenPosition offerSlide = Slide(offer, Above, In, tweens);
        // The offer's No is built like the avoid-death menu's No.
        InterfaceNavigationButton no = Navigation(Button("No", offer, Call(tweens, "ActivateBallDeath")), offerSlide, fade);
        no.disableColl = true;
        no.changeMenuState = true;

        GameObject done = Obj("InterfaceAdDone", null, "InterfaceAdDone");
        done.AddComponent<Collider>();
        // The thanks menu's slide is made, but no button here plays it; Yes plays only the fade
        // and calls DeactivateIncentiveDone.
        Slide(done, Above, In, tweens);
        Navigation(Button("Yes", done, Call(menus, "DeactivateIncentiveDone")), fade).disableColl = true;
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // The parent is set before localPosition, so x and y are relative to the parent: Face_3
        // under LeftLimit sits at local (0, 10).
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Picture(string name, GameObject parent, string art, float x = 0, float y = 0)
    {
        return Picture(Obj(name, parent, null, x, y), art);
    }

    static GameObject Picture(GameObject go, string art)
    {
        go.AddComponent<SpriteRenderer>().sprite = Art(art);
        return go;
    }

    /// <summary>
    /// Each call makes a new sprite, so two Art("star_full") calls give distinct objects with the
    /// same name.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// Every clip is half a second long.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name, length = 0.5f }; }

    static void Sounds<T>(GameObject go, params string[] clips) where T : SoundEffectsBase, new()
    {
        T sounds = go.AddComponent<T>();
        // The first name is required; the second and third fill the alternative and sever clips
        // only when given, so a button's single click clip leaves them unset.
        sounds.audioClipDefault = Clip(clips[0]);
        if (clips.Length > 1) sounds.audioClipAlternative = Clip(clips[1]);
        if (clips.Length > 2) sounds.audioClipSeverConnection = Clip(clips[2]);
    }

    /// <summary>A clickable object: collider, click sound and its onClick list.</summary>
    static GameObject Button(string name, GameObject parent, params EventDelegate[] onClick)
    {
        return Button(Obj(name, parent), onClick);
    }

    static GameObject Button(GameObject go, params EventDelegate[] onClick)
    {
        go.AddComponent<Collider>();
        // The onClick list may be empty; callers add to it later, as Retry does.
        go.AddComponent<UIButton>().onClick.AddRange(onClick);
        Sounds<SoundEffectsButton>(go, "click");
        return go;
    }

    static EventDelegate Call(MonoBehaviour target, string method, object argument = null)
    {
        EventDelegate call = new EventDelegate(target, method);
        // The argument fills the first parameter only when it is not null, so the named method
        // must take one parameter whenever an argument is passed.
        if (argument != null) call.parameters[0].obj = argument;
        return call;
    }

    /// <summary>A tween between two local positions, waiting to be enabled; with a tween manager it
    /// turns back each time it ends, so the next play returns.</summary>
    static TweenPosition Slide(GameObject go, Vector3 from, Vector3 to, TweenManager tweens)
    {
        // The object moves to from at once, so it starts parked even though Obj placed it at its
        // origin.
        go.transform.localPosition = from;
        TweenPosition tween = go.AddComponent<TweenPosition>();
        tween.from = from;
        tween.to = to;
        // Half-second slides, disabled until a navigation button plays them.
        tween.duration = 0.5f;
        tween.enabled = false;
        if (tweens != null) tween.onFinished.Add(Call(tweens, "SetValueToBackPos", tween));
        return tween;
    }

    static InterfaceNavigationButton Navigation(GameObject button, params UITweener[] play)
    {
        InterfaceNavigationButton navigation = button.AddComponent<InterfaceNavigationButton>();
        // Tweens are listed in the order given, e.g. slide then fade for Retry.
        navigation.objectToActivate.AddRange(play);
        return navigation;
    }

    static Transform StarGrid(string name, GameObject parent, Sprite star)
    {
        GameObject grid = Obj(name, parent);
        // All three stars share the one sprite passed in.
        for (int i = 1; i <= 3; i++) Obj("Star_" + i, grid).AddComponent<UI2DSprite>().sprite2D = star;
        return grid.transform;
    }

    static UI2DSprite Sprite2D(string name, GameObject parent, string art)
    {
        UI2DSprite sprite = Obj(name, parent).AddComponent<UI2DSprite>();
        sprite.sprite2D = Art(art);
        return sprite;
    }

    /// <summary>Hides its object once the scene has loaded, after the Awake lookups found it.</summary>
    class HiddenOnStart : MonoBehaviour
    {
        void Start() { gameObject.SetActive(false); }
    }
}
