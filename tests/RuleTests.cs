using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths under the jobs: statistics fields, the death counter, bounds,
/// bender links and the benders' actions, tutorial, volumes and level panels.
/// </summary>
public class RuleTests : GameTest
{
    // ---- LevelStatisticsManager ----

    [Fact]
    public void StatisticField_WrittenInPlaceWhenItsLengthChanges()
    {
        SaveLevels("1 1 2 9 ", "2 0 0 0 ", "3 0 0 0 ", "4 0 0 0 ", "5 0 0 0 ", "6 0 0 0 ");
        StartWithTutorialSeen();
        PlayLevel(1);
        Assert.Equal(9, Ball.numberOfDeaths);
        Assert.Equal(2, Ball.numberOfStarsPrevious);

        Do("wait 2.5", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.2", "hit 24 40", "wait 0.6");
        Do("enter Exit", "wait 0.6", "click MainMenu", "wait 0.1");

        // deaths 9 -> 10 grows the last field; the stars before it and the trailing space stay.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("1 1 3 10 ", PlayerPrefs.GetString("level_1"));
        Assert.Equal(10, Stats.ReadStatisticField(4, 1));
        Assert.Equal(3, Stats.ReadStatisticField(3, 1));
        Assert.Equal("2 1 0 0 ", PlayerPrefs.GetString("level_2"));
    }

    [Theory]
    [InlineData("3 1 2 15 ", "4 1 0 0 ")] // the last saved level is unlocked: the first new one inherits it
    [InlineData("3 0 0 0 ", "4 0 0 0 ")]
    public void SavedStatistics_ReadBackAndNewLevelsAppended(string level3, string level4)
    {
        SaveLevels("1 1 3 11 ", "2 1 2 5 ", level3);
        Start();

        Assert.Equal(new[] { "1 1 3 11 ", "2 1 2 5 ", level3, level4, "5 0 0 0 ", "6 0 0 0 " }, Stats.levels.Skip(1));
        for (int i = 1; i <= 6; i++) Assert.Equal(Stats.levels[i], PlayerPrefs.GetString("level_" + i));
        Assert.Equal(1, Stats.ReadStatisticField(1, 1));
        Assert.Equal(3, Stats.ReadStatisticField(3, 1));
        Assert.Equal(11, Stats.ReadStatisticField(4, 1));
        Assert.Equal(2, Stats.ReadStatisticField(1, 2));
        Assert.Equal(Stats.ReadStatisticField(2, 3), Stats.ReadStatisticField(2, 4));
    }

    [Fact]
    public void SavedStatisticsWithoutLevel1_StartFresh()
    {
        // level_1 marks saved data: without it the rest is rewritten and achievements cleared.
        PlayerPrefs.SetString("level_2", "2 1 3 4 ");
        PlayerPrefs.SetInt("Achievement_2", 1);
        Start();

        Assert.Equal("1 1 0 0 ", PlayerPrefs.GetString("level_1"));
        Assert.Equal("2 0 0 0 ", PlayerPrefs.GetString("level_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement_2"));
        Assert.False(GameObject.Find("Level_2").collider.enabled);
    }

    [Fact]
    public void NextFromLastLevel_UnlocksNothingPastIt()
    {
        UnlockLevels(6);
        StartWithTutorialSeen();
        PlayLevel(6);
        Do("enter Exit", "wait 0.6", "click NextLevel", "wait 0.1");

        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("6 1 3 0 ", PlayerPrefs.GetString("level_6"));
        Assert.False(PlayerPrefs.HasKey("level_7"));
        Assert.Equal(7, Stats.levels.Count);
    }

    // ---- BallLife ----

    [Theory]
    [InlineData(10, 0, 0, "[ads] no rewarded ad ready", false, 11, 1)] // incentive fails at once: dies
    [InlineData(30, 0, 0, "[ads] no ad ready", true, 0, 0)]            // 30th: menu and ad, counter reset
    [InlineData(1, 3, 0, null, false, 2, 4)]                           // third death without gems: dies
    [InlineData(0, 0, 1, null, false, 1, 1)]                           // zero counts are no multiples
    public void FatalHit_DeathCounterBranches(int counter, int deaths, int gems, string ad, bool menu, int counterAfter, int deathsAfter)
    {
        PlayerPrefs.SetInt("deathAdsCounter", counter);
        PlayerPrefs.SetInt("Gems", gems);
        SaveLevels("1 1 0 " + deaths + " ");
        StartWithTutorialSeen();
        PlayLevel(1);
        Do("wait 2.5");
        for (int i = 0; i < 4; i++) Do("hit 24.5 40", "wait 0.2");
        Do("wait 1");

        string status = Program.Status();
        if (ad != null) Assert.Contains(ad, log.ToString());
        else Assert.DoesNotContain("[ads]", log.ToString());
        Assert.Equal(menu, status.Contains("AvoidDeathMenu"));
        Assert.Equal(menu ? 0 : 1, Time.timeScale);
        if (menu) Assert.Equal(gems > 0, GameObject.Find("Revive_Button").collider.enabled);
        Assert.Equal(counterAfter, PlayerPrefs.GetInt("deathAdsCounter"));
        Assert.Equal(deathsAfter, Ball.numberOfDeaths);
        Assert.Equal(menu ? 0 : 4, Ball.currentLife);
        if (!menu) return;
        // No lets the ball die.
        Do("click No_Button", "wait 0.6");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(deathsAfter + 1, Ball.numberOfDeaths);
        Assert.Equal(4, Ball.currentLife);
    }

    [Theory]
    [InlineData(24.6f, 0f, 1)]
    [InlineData(-24.6f, 0f, 1)]
    [InlineData(0f, 50.1f, 1)]     // above UpperLimit
    [InlineData(24.4f, 49.9f, 0)]  // just inside
    public void OutOfBounds_KillsOnce(float x, float y, int deaths)
    {
        StartWithTutorialSeen();
        PlayLevel(1);
        Ball.transform.position = new Vector3(x, y, 0);
        Do("wait 1");

        // One death although the ball stays out through the death animation.
        Assert.Equal(deaths, Ball.numberOfDeaths);
        Assert.Equal(deaths == 1 ? Scenes.StartPoint : new Vector3(x, y, 0), Ball.transform.position);
    }

    [Fact]
    public void WallHit_OneImpactCostsOneLifeAndBreaksTheLink()
    {
        StartWithTutorialSeen();
        PlayLevel(1);
        ConnectionReceiver link = Find<ConnectionReceiver>("Ball");
        Do("wait 2.5", "enter PushPullRange", "touch 0 down", "wait 0.05");
        Assert.True(link.stillAttached);
        Do("hit -24.5 40", "hit -24.5 41", "wait 0.2"); // two contacts of one impact
        Assert.Equal(3, Ball.currentLife);
        Assert.False(link.stillAttached);
        Assert.False(GameObject.Find("Push_PullBender").transform.Find("Ray").gameObject.activeSelf);
    }

    // ---- bender links ----

    [Fact]
    public void BenderLinks_PrimaryWhileFreeSecondaryWhileAttachedOnlySecondaryDroppedOnExit()
    {
        StartWithTutorialSeen();
        PlayLevel(1);
        ConnectionReceiver link = Find<ConnectionReceiver>("Ball");
        Push_PullBender pushPull = Find<Push_PullBender>("Push_PullBender");
        SwingBender swing = Find<SwingBender>("SwingBender");
        MomentumBender momentum = Find<MomentumBender>("MomentumBender");

        Do("enter PushPullRange");
        Assert.Same(pushPull, link.baseBender);
        Assert.True(pushPull.primaryBender && pushPull.activated);

        // Free: a new range takes over as primary and drops the old one.
        Do("enter SwingRange");
        Assert.Same(swing, link.baseBender);
        Assert.Null(link.secondaryBender);
        Assert.False(pushPull.activated || pushPull.primaryBender);

        // Attached: another range only adds a secondary.
        Do("touch 0 down", "wait 0.05");
        Assert.True(link.stillAttached);
        Do("exit PushPullRange", "enter PushPullRange");
        Assert.Same(swing, link.baseBender);
        Assert.Same(pushPull, link.secondaryBender);
        Assert.True(pushPull.secondaryBender && pushPull.activated);

        // The range of the bender holding the ball does not make it its own secondary.
        Do("exit SwingRange", "enter SwingRange");
        Assert.Same(pushPull, link.secondaryBender);
        Assert.False(swing.secondaryBender);
        Assert.True(swing.primaryBender);

        // A third bender replaces the secondary.
        Do("enter MomentumRange");
        Assert.Same(momentum, link.secondaryBender);
        Assert.False(pushPull.activated || pushPull.secondaryBender);

        // Leaving ranges: the primary stays linked, the secondary is dropped.
        Do("exit SwingRange");
        Assert.Same(swing, link.baseBender);
        Assert.True(link.stillAttached && swing.activated);
        Do("exit MomentumRange");
        Assert.Null(link.secondaryBender);
        Assert.False(momentum.activated || momentum.secondaryBender);
    }

    // ---- the benders' actions ----

    [Fact]
    public void SwingBender_PushIgnoredWithinCoolDown()
    {
        StartWithTutorialSeen();
        PlayLevel(1);
        Do("wait 2.5"); // the ball is let go and falls
        Rigidbody2D body = Ball.rigidbody2D;
        Do("enter SwingRange", "touch 0 down", "wait 0.05");
        Assert.Same(body, GameObject.Find("SwingBender").GetComponent<SpringJoint2D>().connectedBody);

        float vx = body.velocity.x;
        Do("touch 1 down", "touch 1 up", "wait 0.05");
        Assert.Equal(1, Pushes());
        Assert.True(Mathf.Abs(body.velocity.x - vx) > 5);

        // 0.45 s later, within the 1 s cooldown: ignored.
        Do("wait 0.4");
        vx = body.velocity.x;
        Do("touch 1 down", "touch 1 up", "wait 0.05");
        Assert.Equal(1, Pushes());
        Assert.True(Mathf.Abs(body.velocity.x - vx) < 1);

        Do("wait 0.7", "touch 1 down", "touch 1 up", "wait 0.05");
        Assert.Equal(2, Pushes());
    }

    [Fact]
    public void PushPullBender_PullsAndPushesAtSpeed5()
    {
        StartWithTutorialSeen();
        PlayLevel(1);
        Rigidbody2D body = Ball.rigidbody2D;
        Vector2 offset = (Vector2)Scenes.PushPull - (Vector2)Ball.transform.position;
        Vector2 toward = offset * (5 / offset.magnitude);

        // Finger 1 let go: pulled in again.
        Do("enter PushPullRange", "touch 0 down", "wait 0.05", "touch 1 down", "wait 0.05", "touch 1 up", "wait 0.05");
        AssertVelocity(toward, body);

        // Let go while pushing: the ball stops and falls; the next catch pulls again.
        Do("touch 1 down", "wait 0.05", "touch 0 up", "wait 0.05");
        AssertVelocity(Vector2.zero, body);
        Assert.Equal(1, body.gravityScale);
        Do("touch 0 down", "wait 0.05");
        AssertVelocity(toward, body);
    }

    // ---- tutorial, audio, level panels ----

    [Theory]
    [InlineData(3, 2)] // no page on level 3
    [InlineData(4, 6)] // from 6 on the tutorial is done
    public void Tutorial_NoPageOnLevels3And5OrOnceSeen6(int level, int seen)
    {
        PlayerPrefs.SetInt("tutorialSeen", seen);
        UnlockLevels(level);
        Start();
        Do("click Play", "wait 0.6", "click Level_" + level, "wait 1.2");

        Transform panel = GameObject.Find("TutorialPanel").transform;
        Assert.DoesNotContain(panel.Cast<Transform>(), t => t.gameObject.activeSelf && t.name != "Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(seen, PlayerPrefs.GetInt("tutorialSeen"));
        string status = Program.Status();
        Assert.DoesNotContain("TutorialPanel", status);
        Assert.Contains("StatsBar", status);
    }

    [Theory]
    [InlineData(0.5f, 1f, 0.2f, 1f)] // music above the cap is set back to 0.2
    [InlineData(0f, 0f, 0f, 0f)]     // muted stays muted
    [InlineData(0f, -1f, 0.2f, 1f)]  // a missing key restores both defaults
    public void AudioManager_StartVolumes(float music, float sound, float musicAfter, float soundAfter)
    {
        PlayerPrefs.SetFloat("VolumeMusic", music);
        if (sound >= 0) PlayerPrefs.SetFloat("VolumeSoundEffects", sound);
        Start();
        Do("wait 0.1");

        Assert.Equal(musicAfter, Music.volume);
        Assert.Equal(musicAfter, PlayerPrefs.GetFloat("VolumeMusic"));
        Assert.All(Find<AudioManager>("AudioManager").aSourcePool, s => Assert.Equal(soundAfter, s.volume));
        Assert.Equal(soundAfter, PlayerPrefs.GetFloat("VolumeSoundEffects"));
    }

    [Fact]
    public void VolumeToggles_GoBackAndForth()
    {
        PlayerPrefs.SetFloat("VolumeMusic", 0);
        PlayerPrefs.SetFloat("VolumeSoundEffects", 0);
        Start();
        Do("wait 0.1");
        AudioManager audio = Find<AudioManager>("AudioManager");
        UI2DSprite musicOn = Find<UI2DSprite>("MusicOn"), soundOn = Find<UI2DSprite>("SoundOn");
        Assert.False(musicOn.enabled || soundOn.enabled);

        float[] music = { 0.2f, 0f, 0.2f }, sound = { 1f, 0f, 1f };
        for (int i = 0; i < 3; i++)
        {
            Do("click MusicButton", "click SoundButton");
            Assert.Equal(music[i], Music.volume);
            Assert.Equal(music[i], PlayerPrefs.GetFloat("VolumeMusic"));
            Assert.Equal(music[i] > 0, musicOn.enabled);
            Assert.All(audio.aSourcePool, s => Assert.Equal(sound[i], s.volume));
            Assert.Equal(sound[i], PlayerPrefs.GetFloat("VolumeSoundEffects"));
            Assert.Equal(sound[i] > 0, soundOn.enabled);
        }
    }

    [Fact]
    public void LevelPanels_PanelEndsStayAndLockedSlotsHidden()
    {
        SaveLevels("1 1 3 0 ", "2 1 1 5 ", "3 1 2 7 ", "4 1 2 12 ", "5 0 0 0 ", "6 0 0 0 ");
        Start();
        LevelPanels panels = Find<LevelPanels>("LevelsPanel");

        // Panel 2 is the last: Next keeps it; slot 0 is level 4, slots 1 and 2 are locked.
        Do("click Play", "wait 0.6", "click NextPanel");
        Assert.True(panels.panels[1].activeSelf);
        AssertSlot(panels, 0, 2, "Deaths 12");
        AssertSlot(panels, 1, -1, null);
        AssertSlot(panels, 2, -1, null);

        // Panel 1 is the first: a second Previous keeps it.
        Do("click PreviousPanel", "click PreviousPanel");
        Assert.True(panels.panels[0].activeSelf);
        Assert.False(panels.panels[1].activeSelf);
        AssertSlot(panels, 0, 3, "Deaths 0");
        AssertSlot(panels, 1, 1, "Deaths 5");
        AssertSlot(panels, 2, 2, "Deaths 7");
    }

    // ---- helpers ----

    static LevelStatisticsManager Stats
    {
        get { return GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>(); }
    }

    static AudioSource Music { get { return GameObject.FindGameObjectWithTag("LevelMusic").GetComponent<AudioSource>(); } }

    /// <summary>Saves levels 1 to n unlocked with no stars, the rest locked.</summary>
    static void UnlockLevels(int n)
    {
        for (int i = 1; i <= Scenes.Levels; i++) PlayerPrefs.SetString("level_" + i, i + (i <= n ? " 1 0 0 " : " 0 0 0 "));
    }

    int Pushes()
    {
        return log.ToString().Split('\n').Count(line => line.Contains("plays bender_act"));
    }

    static void AssertVelocity(Vector2 expected, Rigidbody2D body)
    {
        Assert.Equal(expected.x, body.velocity.x, 3);
        Assert.Equal(expected.y, body.velocity.y, 3);
    }

    /// <summary>stars -1: the slot is hidden as locked.</summary>
    static void AssertSlot(LevelPanels panels, int slot, int stars, string deaths)
    {
        Assert.Equal(stars >= 0, panels.starGrid[slot].gameObject.activeSelf);
        Assert.Equal(stars >= 0, panels.deathGrid[slot].gameObject.activeSelf);
        Assert.Equal(stars >= 0 ? "level_unlocked" : "level_locked", panels.backgroundLvlpanelGrid[slot].sprite2D.name);
        if (stars < 0) return;
        Assert.Equal(deaths, panels.deathGrid[slot].text);
        Assert.Equal(stars, Enumerable.Range(0, 3).Count(j => panels.starGrid[slot].GetChild(j).GetComponent<UI2DSprite>().sprite2D.name == "star_full"));
    }
}
