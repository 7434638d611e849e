/*
 * Plays the game end to end through text commands, one test per feature, each on the fresh engine
 * and empty prefs the GameTest base sets up. Commands go through Do, which fails on any refused
 * command, or straight to Program.Run, whose non-null result marks a refusal, so Assert.NotNull
 * checks that something cannot be done at that moment. The asserts then read objects found by
 * name, PlayerPrefs and the captured console log. Saved level entries read as level number,
 * unlocked flag, stars and deaths, as the checks below bear out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test per job of design.md, each played through the example's commands as a player would.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartUp_MakesManagersOnceAndSavesFreshStatistics()
    {
        Start();
        Do("wait 1.1");
        // With no prefs saved beforehand, level 1 starts unlocked with no stars or deaths and the
        // others locked, like "6 0 0 0 ".
        Assert.Equal("1 1 0 0 ", PlayerPrefs.GetString("level_1"));
        Assert.Equal("6 0 0 0 ", PlayerPrefs.GetString("level_6"));
        Assert.Contains("LevelMusic(Clone) plays music at volume 0.2, looping", log.ToString());
        Assert.Null(GameObject.Find("LoadingScreen"));
        // Into a level and back: the kept managers are not made again.
        PlayLevel(1);
        Do("enter Exit", "wait 0.6", "click MainMenu", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        // Assert.Single fails on two objects with one tag, which is what a manager made again by
        // the menu's second load would leave.
        foreach (string tag in new[] { "LevelStatisticsManager", "AdsManager", "LevelMusic" })
            Assert.Single(Engine.Objects, o => o.tag == tag);
    }

    [Fact]
    public void LevelSelect_ShowsLastUnlockedPanelWithStarsAndDeaths()
    {
        // Level 4 is the last unlocked, so its panel, Panel_2, opens first, and its slot there is
        // Stars_1, with two stars and one death from "4 1 2 1 ".
        SaveLevels("1 1 3 2 ", "2 1 1 5 ", "3 1 0 0 ", "4 1 2 1 ", "5 0 0 0 ", "6 0 0 0 ");
        Start();
        Do("wait 1.1", "click Play", "wait 0.6");
        Assert.True(GameObject.Find("Panel_2"));
        Assert.Null(GameObject.Find("Panel_1"));
        Assert.Equal(new[] { "star_full", "star_full", "star_empty" }, Stars("LevelsPanel", "Stars_1"));
        Assert.Equal("Deaths 1", Find<UILabel>("Deaths_1").text);
        // Slot 2 of Panel_2 is level 5, which is locked, so its stars are hidden.
        Assert.False(Child("LevelsPanel", "Stars_2").activeSelf);
        Assert.NotNull(Program.Run("click Level_5")); // locked: its collider is off
        Do("click PreviousPanel");
        Assert.True(GameObject.Find("Panel_1"));
        // On Panel_1, slot 2 is level 2, whose "2 1 1 5 " gives one star and five deaths.
        Assert.Equal("Deaths 5", Find<UILabel>("Deaths_2").text);
        Assert.Equal(new[] { "star_full", "star_empty", "star_empty" }, Stars("LevelsPanel", "Stars_2"));
    }

    [Fact]
    public void StartLevel_PlaysMenuTweenThenLoadsClickedLevel()
    {
        SaveLevels("1 1 3 0 ", "2 1 0 0 ", "3 0 0 0 ", "4 0 0 0 ", "5 0 0 0 ", "6 0 0 0 ");
        Start();
        Do("wait 1.1", "click Play", "wait 0.6", "click Level_2", "wait 0.3");
        Assert.Equal(0, Application.loadedLevel); // the panel is still sliding away, its collider in front
        Assert.NotNull(Program.Run("click Level_1"));
        Do("wait 0.3");
        // The level loaded is the one first clicked, 2, not the refused Level_1.
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Ball"));
    }

    [Fact]
    public void LevelStart_ShowsTutorialHoldsBallThreeSecondsThenFollowsItsFall()
    {
        Start();
        // No tutorialSeen pref is saved here, so level 1 opens paused on its first tutorial page.
        Do("wait 1.1", "click Play", "wait 0.6", "click Level_1", "wait 1.2");
        Assert.Equal("Level 1", Find<UILabel>("LevelLabel").text);
        Assert.Equal("0", Find<UILabel>("DeathsLabel").text);
        Assert.Equal(3, Ball.numberOfStarsCurrent);
        Assert.Equal(0, Time.timeScale); // paused on the tutorial page
        Assert.True(Child("TutorialPanel", "1").activeSelf);
        Do("click Continue", "wait 2.5");
        // Vector3 equality in this stub allows a difference of up to 1e-5, so the bar only has to
        // be in place to that margin.
        Assert.Equal(Vector3.zero, GameObject.Find("StatsBar").transform.localPosition);
        Assert.Equal(Scenes.StartPoint, Ball.transform.position); // still held
        Do("wait 4");
        float y = Ball.transform.position.y;
        Assert.True(y < -20, "ball at " + y);
        // The camera follows 5 units above the ball, compared to three decimals.
        Assert.Equal(y + 5, GameObject.Find("MainCamera").transform.position.y, 3);
        // The background above jumped below the other one.
        Assert.Equal(GameObject.Find("Background_2").transform.position.y - 48, GameObject.Find("Background_1").transform.position.y);
        Assert.Equal(15, GameObject.Find("LevelGraphics").transform.childCount); // 5 bushes, 10 faces
        Assert.True(Find<SpriteRenderer>("Face_1").enabled);
        // A face list of one sprite puts that sprite on every row.
        FaceRand faces = Find<FaceRand>("FaceColumn");
        faces.happyFaceList.RemoveAt(1);
        faces.mediumFaceList.RemoveAt(1);
        // The copy is checked right after Instantiate, with no frame run, so its faces must be
        // chosen during instantiation, from the cut lists.
        GameObject column = (GameObject)Object.Instantiate(faces.gameObject);
        foreach (Transform side in column.transform)
            foreach (Transform face in side) Assert.EndsWith("_1", face.GetComponent<SpriteRenderer>().sprite.name);
        // Trail points are laid behind the ball; old ones have faded and been put away.
        Transform[] points = GameObject.Find("LevelManager").transform.Cast<Transform>().ToArray();
        Assert.True(points.Length > 10);
        Assert.Contains(points, p => !p.gameObject.activeSelf);
        Assert.All(points.Where(p => p.gameObject.activeSelf), p => Assert.True(p.GetComponentInChildren<SpriteRenderer>().color.a < 1));
    }

    [Fact]
    public void WallHits_CostStarsAndFourthHitKillsThenBallRespawnsWithDeathCounted()
    {
        Start();
        PlayLevel(1);
        Assert.NotNull(Program.Run("hit 24 40")); // held: no contact
        // Release comes about 3 s after Continue, so 2.5 s on top of PlayLevel's last 0.6 s puts
        // the ball in play; the first hit still leaves three stars.
        Do("wait 2.5", "hit 24 40", "wait 0.2");
        Assert.Equal(3, Ball.numberOfStarsCurrent);
        Do("hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2");
        // Three hits leave one star, so the fourth is the fatal one.
        Assert.Equal(1, Ball.numberOfStarsCurrent);
        Assert.Equal(new[] { "star_full", "star_empty", "star_empty" }, Stars("StatsBar", "Stars"));
        Do("hit 24 40", "wait 0.1");
        Assert.NotNull(Program.Run("hit 24 40")); // dying: no contact, no second death
        Do("wait 0.5");
        Assert.Equal(1, Ball.numberOfDeaths);
        Assert.Equal("1", Find<UILabel>("DeathsLabel").text);
        Assert.Equal(4, Ball.currentLife);
        Assert.Equal(Scenes.StartPoint, Ball.transform.position);
        Assert.Equal(new[] { "star_full", "star_full", "star_full" }, Stars("StatsBar", "Stars"));
        // Falling out of the bottom kills too.
        Do("wait 12");
        Assert.Equal(2, Ball.numberOfDeaths);
        Assert.Equal(2, PlayerPrefs.GetInt("deathAdsCounter"));
    }

    [Fact]
    public void Benders_LinkOnRangeHoldWithFingerZeroAndActWithFingerOne()
    {
        Start();
        PlayLevel(1);
        // The swing hangs the ball at its catch distance: it swings past the bender and back,
        // finger 1 pushes it along the swing, release lets it fall.
        Do("wait 4.5", "enter SwingRange", "touch 0 down", "wait 0.1");
        ConnectionReceiver link = Ball.GetComponent<ConnectionReceiver>();
        // The rope length the ball must keep, to three decimals, on both sides of the swing.
        float rope = GameObject.Find("SwingBender").GetComponent<SpringJoint2D>().distance;
        Assert.True(link.stillAttached);
        Do("wait 0.4");
        Assert.True(Ball.transform.position.x < Scenes.Swing.x);
        Assert.Equal(rope, Vector2.Distance(Ball.transform.position, Scenes.Swing), 3);
        Do("wait 1.2");
        Assert.True(Ball.transform.position.x > Scenes.Swing.x);
        Assert.Equal(rope, Vector2.Distance(Ball.transform.position, Scenes.Swing), 3);
        float speed = Ball.rigidbody2D.velocity.magnitude;
        Do("touch 1 down", "touch 1 up", "wait 0.05");
        // A finger 1 tap must add more than 3 to the speed within 0.05 s.
        Assert.True(Ball.rigidbody2D.velocity.magnitude > speed + 3);
        Do("touch 0 up", "wait 0.3");
        // After finger 0 lets go, the ball gets more than 1 unit beyond the rope length within 0.3
        // s.
        Assert.True(Vector2.Distance(Ball.transform.position, Scenes.Swing) > rope + 1);

        Do("enter PushPullRange");
        Assert.Equal("Push_PullBender", link.baseBender.name);
        Assert.True(Child("Push_PullBender", "ActivationGlow").activeSelf);
        // Finger 0 holds: pulled in at speed 5; finger 1 pushes out.
        Do("touch 0 down", "wait 0.1");
        // Toward gives the expected velocity from the ball's current position, so this checks a
        // pull at speed 5 straight at the bender, within 0.1.
        Assert.True(Near(Ball.rigidbody2D.velocity, Toward(Scenes.PushPull, 5)));
        Assert.True(Child("Push_PullBender", "Ray").activeSelf);
        Do("touch 1 down", "wait 0.1");
        Assert.True(Near(Ball.rigidbody2D.velocity, Toward(Scenes.PushPull, -5)));
        // A bender entered while held is secondary and takes over on release.
        Do("touch 1 up", "enter MomentumRange", "touch 0 up", "wait 0.1");
        Assert.Equal("MomentumBender", link.baseBender.name);
        // Letting go of the push-pull bender hides its ray.
        Assert.False(Child("Push_PullBender", "Ray").activeSelf);
        // Directional launches along +x; momentum catches, mirrors the ball and gives it back.
        Do("enter DirectionalBender", "wait 0.05");
        Assert.Equal(5, Ball.rigidbody2D.velocity.x, 3);
        Do("touch 0 down", "wait 0.05");
        // A momentum catch with finger 0 stops the ball dead.
        Assert.Equal(Vector2.zero, Ball.rigidbody2D.velocity);
        float x = Ball.transform.position.x;
        Do("touch 1 down", "wait 0.02");
        // The ball is mirrored across the bender's x: with the bender at x = 10 and the ball at 7,
        // it ends at 2 * 10 - 7 = 13.
        Assert.Equal(2 * Scenes.Momentum.x - x, Ball.transform.position.x, 3);
        Do("touch 0 up", "wait 0.02");
        // On release the ball leaves with its earlier speed of 5 reversed.
        Assert.Equal(-5, Ball.rigidbody2D.velocity.x, 3);
    }

    [Fact]
    public void LevelEnd_ShowsStarsRetryRespawnsAndNextSavesUnlocksAndLoads()
    {
        Start();
        PlayLevel(1);
        Do("wait 2.5", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2", "enter Exit", "wait 0.6");
        Assert.Equal(Vector3.zero, GameObject.Find("EndLevelMenu").transform.localPosition);
        // Two hits before the exit leave two of the three stars.
        Assert.Equal(new[] { "star_full", "star_full", "star_empty" }, Stars("EndLevelMenu", "Stars"));
        Assert.True(Ball.rigidbody2D.isKinematic); // stopped in the exit
        Do("click Retry", "wait 0.6", "exit Exit");
        Assert.Equal(Scenes.StartPoint, Ball.transform.position);
        // Retry also clears the death count.
        Assert.Equal(0, Ball.numberOfDeaths);
        Do("wait 3", "enter Exit", "wait 0.6");
        // A run with no hits earns all three stars.
        Assert.Equal(new[] { "star_full", "star_full", "star_full" }, Stars("EndLevelMenu", "Stars"));
        Do("click NextLevel", "wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        // Next saves level 1 with three stars and no deaths, and unlocks level 2, before loading
        // it.
        Assert.Equal("1 1 3 0 ", PlayerPrefs.GetString("level_1"));
        Assert.Equal("2 1 0 0 ", PlayerPrefs.GetString("level_2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement_2")); // all stars on a level
    }

    [Fact]
    public void PauseAndOptions_PauseShowsOptionsTogglesSaveVolumesBackUnpauses()
    {
        Start();
        PlayLevel(1);
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Do("click SoundButton", "click MusicButton");
        // Each toggle saves its volume as 0 at once, and the music's source follows.
        Assert.Equal(0, PlayerPrefs.GetFloat("VolumeSoundEffects"));
        Assert.Equal(0, PlayerPrefs.GetFloat("VolumeMusic"));
        Assert.Equal(0, GameObject.FindGameObjectWithTag("LevelMusic").GetComponent<AudioSource>().volume);
        Assert.False(Find<UI2DSprite>("SoundOn").enabled);
        Do("click Back", "wait 0.1");
        Assert.Equal(0, Time.timeScale); // closes after a real-time delay
        Do("wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("OptionsMenu"));
    }

    [Fact]
    public void DeathsWithWayOut_ThirdDeathWithGemOffersReviveForThreeLives()
    {
        // The saved death count, 3, carries into the ball, as its unchanged 3 after the revive
        // shows; the one gem pays for the revive.
        SaveLevels("1 1 0 3 ", "2 0 0 0 ", "3 0 0 0 ", "4 0 0 0 ", "5 0 0 0 ", "6 0 0 0 ");
        PlayerPrefs.SetInt("Gems", 1);
        Start();
        PlayLevel(1);
        Do("wait 2.5", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.6");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, GameObject.Find("AvoidDeathMenu").transform.localPosition);
        Do("click Revive_Button", "wait 0.6");
        Assert.Equal(1, Time.timeScale);
        // Revive gives three lives, one fewer than the four after a respawn.
        Assert.Equal(3, Ball.currentLife);
        Assert.Equal(3, Ball.numberOfDeaths); // not counted as a death
        Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
        Assert.NotNull(Program.Run("click Revive_Button")); // the menu has left the screen
    }

    [Fact]
    public void DeleteData_ResetsLevelsTutorialAndAchievementsAndRefreshesPanels()
    {
        SaveLevels("1 1 3 2 ", "2 1 2 0 ", "3 1 1 4 ", "4 1 0 0 ", "5 0 0 0 ", "6 0 0 0 ");
        PlayerPrefs.SetInt("Achievement_2", 1);
        StartWithTutorialSeen();
        Do("wait 1.1", "click DeleteData");
        // Level 1 stays unlocked with no stars; later levels go back to locked.
        Assert.Equal("1 1 0 0 ", PlayerPrefs.GetString("level_1"));
        Assert.Equal("4 0 0 0 ", PlayerPrefs.GetString("level_4"));
        Assert.Equal(0, PlayerPrefs.GetInt("tutorialSeen"));
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement_2"));
        Do("click Play", "wait 0.6");
        Assert.True(GameObject.Find("Panel_1"));
        // Level 2 is locked again, so the click is refused.
        Assert.NotNull(Program.Run("click Level_2"));
    }

    [Fact]
    public void Recording_StartsRestartsOnRespawnAndEndMenuStopsItForSharing()
    {
        Start();
        PlayLevel(1);
        Do("click Record");
        Assert.True(Find<UI2DSprite>("RecordOn").enabled);
        // The pause menu's community page and back, then 2.8 s, which brings the time past the 3 s
        // hold before the hits.
        Do("click Pause", "click Community", "click Back", "wait 2.8");
        Do("hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.6");
        // One start from Record and one more when the ball respawns after the fourth hit.
        Assert.Equal(2, Count("[everyplay] recording started"));
        Do("enter Exit", "wait 0.6", "click EveryplayButton", "click Watch");
        string text = log.ToString();
        // Two stops in all, one for each recording started.
        Assert.Equal(2, Count("[everyplay] recording stopped"));
        Assert.Contains("[everyplay] metadata levelnumber = 1", text);
        // Three stars despite four hits, since the respawn restored them.
        Assert.Contains("[everyplay] metadata levelstars = 3", text);
        Assert.Contains("[everyplay] would show the community page", text);
        Assert.Contains("[everyplay] would show the sharing dialog", text);
        Assert.Contains("[everyplay] would play the last recording", text);
    }

    [Fact]
    public void Themes_ThemeButtonCyclesThemedSprites()
    {
        Start();
        Do("click Theme"); // before any frame: the Starts have run first
        Assert.Equal("background_theme2", Find<SpriteRenderer>("MenuBackground").sprite.name);
        Do("click Theme");
        // Two presses come back to the first theme, so the cycle has two themes.
        Assert.Equal("background_theme1", Find<SpriteRenderer>("MenuBackground").sprite.name);
    }

    [Fact]
    public void InterfaceMotion_PlaySwapsPanelsBackTurnsTweenCollidersBlockWhileMovingTitleBobs()
    {
        Start();
        // Read before any frame, as the reference for the bobbing check at the end.
        float titleY = GameObject.Find("Title").transform.position.y;
        Do("wait 1.1", "click Play", "wait 0.2");
        Assert.Null(GameObject.Find("MainMenuPanel"));
        Assert.NotNull(Program.Run("click Back")); // the panel's collider blocks clicks while it moves
        Do("wait 0.4");
        Assert.Equal(Vector3.zero, GameObject.Find("LevelsPanel").transform.localPosition);
        // Once in place, the panel's collider is off, so it no longer blocks clicks.
        Assert.False(GameObject.Find("LevelsPanel").collider.enabled);
        // The tween turned back: Back slides the panel out again.
        Do("click Back", "wait 0.6");
        Assert.True(GameObject.Find("MainMenuPanel"));
        // Back slides the panel out to local x = 1000.
        Assert.Equal(new Vector3(1000, 0, 0), GameObject.Find("LevelsPanel").transform.localPosition);
        Assert.True(GameObject.Find("Title").transform.position.y > titleY);
    }

    [Fact]
    public void LevelObjects_MoveAndPulseBallSpeedIsCappedLineDrawnToHeldBender()
    {
        // Cleared first, so the 60 read after loading shows the game set it.
        Application.targetFrameRate = 0;
        Start();
        PlayLevel(1);
        Assert.Equal(60, Application.targetFrameRate);
        // While the ball is still held, a swing bender's catch draws the line to it.
        Do("enter SwingRange", "touch 0 down", "wait 0.1");
        LineRenderer line = Ball.GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        // One line point per 0.1 of distance from the held ball to the bender, truncated: 12.34
        // units give 123 points.
        Assert.Equal((int)(Vector2.Distance(Scenes.StartPoint, Scenes.Swing) / 0.1f), line.positions.Length);
        Do("touch 0 up", "wait 4");
        Assert.False(line.enabled);
        // After 4 s of falling the speed sits at the cap, to three decimals.
        Assert.Equal(Scenes.MaxBallSpeed, Ball.rigidbody2D.velocity.magnitude, 3);
        Assert.True(GameObject.Find("Plank").transform.position.x > Scenes.Plank.x);
        Assert.NotEqual(1, GameObject.Find("AntiGravBubble").transform.localScale.x);
        Assert.True(GameObject.Find("Cloud").transform.position.x > -20);
        Assert.NotEqual(0, GameObject.Find("Spiral").transform.eulerAngles.z); // the exit turns
    }

    [Fact]
    public void QuitAndLinks_ExitAndBackKeyQuitOnMainMenuOnlyVisitUsOpensPage()
    {
        Start();
        Do("wait 1.1", "click VisitUs");
        Assert.Contains("[application] OpenURL: would open https://play.google.com/store/apps/developer", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement_1"));
        Do("click Exit");
        Assert.Equal(1, Count("[application] Quit"));
        // On the main menu the back key quits, as the Exit button does.
        Do("key escape", "wait 0.1");
        Assert.Equal(2, Count("[application] Quit"));
        // On the levels panel and in a level the back key does nothing.
        Do("click Play", "wait 0.6", "key escape", "wait 0.1");
        Do("click Level_1", "wait 1.2", "click Continue", "key escape", "wait 0.1");
        // Still in level 1 and no third quit: the key did nothing on both screens.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(2, Count("[application] Quit"));
    }

    // ---- helpers ----

    static GameObject Child(string parent, string path)
    {
        // The stub's Transform.Find matches only a direct child's whole name, so path must be a
        // single name.
        return GameObject.Find(parent).transform.Find(path).gameObject;
    }

    int Count(string text)
    {
        // Split leaves one more piece than there are matches: a log holding text twice splits into
        // three pieces, giving 2.
        return log.ToString().Split(text).Length - 1;
    }

    /// <summary>The ball's velocity at this speed toward target (away when negative).</summary>
    static Vector2 Toward(Vector2 target, float speed)
    {
        // The ball must not sit on target: a zero length makes every component NaN.
        Vector2 d = target - (Vector2)Ball.transform.position;
        // Scaling d by speed over its length gives a vector of length |speed|: d = (6, 8) and
        // speed 5 give (3, 4).
        return d * (speed / d.magnitude);
    }

    /// <summary>
    /// Looser than the stub's == at 1e-5: vectors count as near within 0.1 units.
    /// </summary>
    static bool Near(Vector2 a, Vector2 b) { return (a - b).magnitude < 0.1f; }

    static string[] Stars(string parent, string grid)
    {
        // Sprite names of the grid's stars, in the order the star objects were parented to the
        // grid.
        return Child(parent, grid).transform.Cast<Transform>().Select(t => t.GetComponent<UI2DSprite>().sprite2D.name).ToArray();
    }
}
