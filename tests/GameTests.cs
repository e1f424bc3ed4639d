using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in has static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game from Splash with the example's scenes and plays it with taps, keys,
// waits and hits, as the example's commands do.
public class GameTests
{
    /// <summary>
    /// Billing reports these products bought only after markBoughtForTest, and Host.Reset forgets
    /// the marks.
    /// </summary>
    const string NoAdsSku = "com.ant.simulator.kids.game.noads";
    const string UnlockAntsSku = "com.ant.simulator.kids.game.unlockants";

    readonly StringWriter output = new StringWriter();

    static string Scene => SceneManager.GetActiveScene().name;
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Find returns null for a missing or inactive object, so reading its label then throws.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    /// <summary>
    /// Counts by splitting the output: text printed twice splits it into three pieces, giving 2.
    /// </summary>
    int Printed(string text) => output.ToString().Split(text).Length - 1;

    void Boot(params string[] prefs)
    {
        Host.Reset();
        Loading.LevelName = string.Empty;
        output.GetStringBuilder().Clear();
        Console.SetOut(output);
        Scenes.Register();
        foreach (string pref in prefs)
        {
            // Each pref is a key=value string with an integer value, set before Host.Start so the
            // first frame's Awake and Start already see it.
            PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
        }
        Host.Start("Splash");
        // Run(1f) adds 60 frames after the one frame Start runs.
        Host.Run(1f);
    }

    static void Go(string button, float seconds = 0.5f)
    {
        // The button name is the assertion's message, so a tap that reaches no script names itself
        // when it fails; the default half second is 30 frames.
        Assert.True(Host.Tap(button) > 0, button);
        Host.Run(seconds);
    }

    static void ToFarm(int ant = 1)
    {
        // Ant n needs n - 1 AntSelNext taps of 0.6 s each: ToFarm(5) taps four times, leaving the
        // Ants row at x -80.
        Go("Play");
        Go("FarmTheme");
        for (int i = 1; i < ant; i++)
        {
            Go("AntSelNext", 0.6f);
        }
        Go("AntSelPlay");
    }

    static void ToInterior()
    {
        Go("Play");
        Go("HomeTheme");
        Assert.Equal("Interior", Scene);
    }

    /// <summary>
    /// The Euclidean distance must be strictly below within.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within) =>
        Assert.True(Vector3.Distance(expected, actual) < within, $"{actual} is not near {expected}");

    [Fact]
    public void BootLoadsTheMenuRequestsAnAdAndRestoresOwnedProducts()
    {
        Boot();
        Assert.Equal("Menu", Scene);
        Assert.NotNull(Find("Boot"));
        Assert.True(AdMobAndroid.isInterstitalReady());
        Assert.Equal(1, Pref("isFirstTimeLaunch"));
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(1, Printed("game id YOUR_ANDROID_GAME_ID"));

        // These steps are done by hand rather than through Boot, since Boot's Host.Reset would
        // clear the marks: they must come after the reset and before Splash starts.
        Host.Reset();
        GoogleIAB.markBoughtForTest(NoAdsSku);
        GoogleIAB.markBoughtForTest(UnlockAntsSku);
        Scenes.Register();
        Host.Start("Splash");
        Host.Run(1f);
        // With both products already bought, the start writes both prefs and the interstitial is
        // not ready.
        Assert.Equal(1, Pref("NoAdsBuy"));
        Assert.Equal(7, Pref("TotalAntsUnlocked"));
        Assert.False(AdMobAndroid.isInterstitalReady());
    }

    [Fact]
    public void AdsSkipTheFirstLaunchThenShowTheInterstitialThenUnityAds()
    {
        Boot();
        Host.Run(3f);
        // Printed("shown") matches both the AdMob line and the Unity Ads line, so zero means
        // neither ad appeared.
        Assert.Equal(0, Printed("shown"));
        Assert.Equal(2, Pref("isFirstTimeLaunch"));
        // Going Home twice shows the interstitial first and the Unity Ads video second; 3.2 s is
        // 192 frames each time.
        Go("Home", 3.2f);
        Assert.Equal(1, Printed("AdMob: interstitial shown"));
        Go("Home", 3.2f);
        Assert.Equal(1, Printed("Unity Ads: video shown"));
        // Two minutes, 7200 frames, bring a fresh interstitial.
        Host.Run(120f);
        Assert.True(AdMobAndroid.isInterstitalReady());

        Boot("NoAdsBuy=1");
        Host.Run(3f);
        Go("Home", 3.2f);
        Go("Home", 3.2f);
        Assert.Equal(0, Printed("shown"));
    }

    [Fact]
    public void MenuButtonsGoThroughLoadingOpenStorePagesAndTheStore()
    {
        Boot();
        Assert.True(Host.Tap("Play") > 0);
        // 1/60 s rounds to exactly one frame, and the scene is already Loading after it; 0.1 s
        // more, 6 frames, reaches ThemeSelection.
        Host.Run(1f / 60f);
        Assert.Equal("Loading", Scene);
        Host.Run(0.1f);
        Assert.Equal("ThemeSelection", Scene);
        Go("MoreGames");
        Go("Rate");
        // Each page must open exactly once, one per tap.
        Assert.Equal(1, Printed("open https://play.google.com/store/apps/developer?id=Example+Studio"));
        Assert.Equal(1, Printed("open https://play.google.com/store/apps/details?id=com.example.antsimulator"));
        Go("Store");
        Assert.Equal("Store", Scene);
        Go("Home");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void LoadingWithNoLevelNameGoesToTheMenu()
    {
        Boot();
        Go("Store");
        // Boot cleared Loading.LevelName, so a Loading scene entered directly has no level to go
        // to and ends on Menu.
        SceneManager.LoadScene("Loading");
        Host.Run(0.1f);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void HomeThemeStaysLockedUntilFarmLevelFive()
    {
        Boot();
        Go("Play");
        // Find gives null once HomeLock is inactive or destroyed, so either counts as unlocked.
        Assert.NotNull(Find("HomeLock"));
        Go("HomeTheme");
        Assert.Equal("ThemeSelection", Scene);
        Go("FarmTheme");
        Assert.Equal("AntSelection", Scene);
        // Tapping the farm stores theme 1; tapping home below stores theme 2.
        Assert.Equal(1, Pref("CurrentTheme"));

        Boot("CurrentLevel1=5");
        Go("Play");
        Assert.Null(Find("HomeLock"));
        Go("HomeTheme");
        Assert.Equal("Interior", Scene);
        Assert.Equal(2, Pref("CurrentTheme"));
    }

    [Fact]
    public void AntSelectionSlidesTheRowAndChoosesOnlyUnlockedAnts()
    {
        Boot();
        Go("Play");
        Go("FarmTheme");
        Assert.All(Enumerable.Range(2, 6), i => Assert.NotNull(Find("Lock" + i)));
        Go("AntSelNext", 0.6f);
        // Each AntSelNext slides the row 20 units left; with ant 2 locked the play button hides,
        // but CurrentAnt stays 1.
        Assert.Equal(-20f, Find("Ants").transform.localPosition.x);
        Assert.Null(Find("PlayButton"));
        Assert.Equal(1, Pref("CurrentAnt"));
        Go("AntSelPrev", 0.6f);
        Assert.Equal(0f, Find("Ants").transform.localPosition.x);
        Assert.NotNull(Find("PlayButton"));

        Boot("TotalAntsUnlocked=7");
        Go("Play");
        Go("FarmTheme");
        Assert.All(Enumerable.Range(2, 6), i => Assert.Null(Find("Lock" + i)));
        for (int i = 0; i < 4; i++)
        {
            Go("AntSelNext", 0.6f);
        }
        // Four slides give 4 × -20 = -80, and CurrentAnt is 5.
        Assert.Equal(-80f, Find("Ants").transform.localPosition.x);
        Assert.Equal(5, Pref("CurrentAnt"));
        Assert.Equal("Can Fly : YES", Text("AntFlyStatus"));
        Go("AntSelPlay");
        Assert.Equal("FarmScene", Scene);
    }

    [Fact]
    public void FarmLevelPlacesTheChosenAntSetsTheTargetAndRunsTheClock()
    {
        Boot("TotalAntsUnlocked=7");
        ToFarm(5);
        // Only the chosen ant stays findable; the others are inactive or destroyed.
        Assert.All(new[] { 1, 2, 3, 4, 6, 7 }, i => Assert.Null(Find("Ant" + i)));
        // Level 1 puts the ant exactly on Spot1, while level 3 below picks among all six spots.
        Assert.Equal(Find("Spot1").transform.position, Find("Ant5").transform.position);
        Assert.Equal("0 / 2", Text("TargetText"));
        Assert.NotNull(Find("UpButton"));
        Assert.NotNull(Find("DownButton"));
        Assert.NotNull(Find("HelpPopup"));
        Host.Run(2f);
        Assert.Equal("00 : 01", Text("TimeText"));
        // 1.05 s rounds to 63 frames.
        Go("HelpPlayButton", 1.05f);
        Assert.Equal("00 : 02", Text("TimeText"));

        Boot("CurrentLevel1=3");
        ToFarm();
        Assert.Null(Find("HelpPopup"));
        Assert.Null(Find("UpButton"));
        // Level 1 asks for 2, level 3 for 6, and at level 3 the help popup and the fly buttons are
        // gone.
        Assert.Equal("0 / 6", Text("TargetText"));
        Assert.Contains(Find("Ant1").transform.position, Enumerable.Range(1, 6).Select(i => Find("Spot" + i).transform.position));
    }

    [Fact]
    public void PauseHoldsTheClockAndItsButtonsRestoreTime()
    {
        Boot("CurrentLevel1=2");
        ToFarm();
        Go("PauseBtn");
        Assert.NotNull(Find("PausePopup"));
        string paused = Text("TimeText");
        Host.Run(2f);
        Assert.Equal(paused, Text("TimeText"));
        Go("ResumeBtn", 1.1f);
        Assert.NotEqual(paused, Text("TimeText"));
        Go("PauseBtn");
        Go("PauseRetry");
        Assert.Equal("FarmScene", Scene);
        Assert.Equal("00 : 01", Text("TimeText"));
        // Retry and Home must each put timeScale back to 1, or the next scene would run with zero
        // deltaTime.
        Assert.Equal(1f, Time.timeScale);
        Go("PauseBtn");
        Go("PauseHome");
        Assert.Equal("Menu", Scene);
        Assert.Equal(1f, Time.timeScale);

        Boot("CurrentLevel1=5");
        ToInterior();
        Go("PauseBtn");
        Assert.NotNull(Find("PausePopup"));
        // With timeScale 0, deltaTime is 0 and Host.clock stops, so no Invoke falls due until a
        // button restores it.
        Assert.Equal(0f, Time.timeScale);
        Go("PauseRetry");
        Assert.Equal("Interior", Scene);
        Assert.Equal(1f, Time.timeScale);
        Go("PauseBtn");
        Go("PauseHome");
        Assert.Equal("Menu", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ArrowKeysWalkAndTurnTheAntAndTheButtonsFlyIt()
    {
        Boot();
        ToFarm();
        Go("HelpPlayButton");
        GameObject ant = Find("Ant1");
        Host.Hold(KeyCode.LeftArrow, 0.5f);
        // 0.5 s is 30 frames; 360 - 12 = 348, so the ant turns 12 degrees over those 30 frames.
        Assert.Equal(348f, ant.transform.eulerAngles.y, 1);
        Host.Hold(KeyCode.UpArrow, 1f);
        Assert.Equal("Walk", ant.GetComponent<Animator>().state);
        // The expected distance, 59/60, is 59 frames of 1/60 unit each along the 348-degree
        // heading.
        Near(Quaternion.Euler(0f, 348f, 0f) * Vector3.forward * (59f / 60f), ant.transform.position, 0.01f);
        Go("Up", 1f);
        Assert.Equal(0.36f, ant.transform.position.y, 2);
        Assert.False(ant.GetComponent<Rigidbody>().useGravity);
        Go("UpStop");
        Go("Down");
        Assert.True(ant.GetComponent<Rigidbody>().useGravity);

        Boot("CurrentLevel1=5");
        ToInterior();
        ant = Find("Ant");
        Host.Hold(KeyCode.DownArrow, 1f);
        Near(new Vector3(0f, 0f, -59f / 60f), ant.transform.position, 0.01f);
        Go("Up", 1f);
        Assert.False(ant.GetComponent<Rigidbody>().useGravity);
        Go("Down");
        Assert.True(ant.GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void FruitCountsTowardTheTargetAndEnemiesFailTheLevel()
    {
        Boot();
        ToFarm();
        Go("HelpPlayButton");
        Host.Hit("sweet");
        Assert.Equal("0 / 2", Text("TargetText"));
        Host.Hit("fruit");
        Assert.Equal("1 / 2", Text("TargetText"));
        Assert.True(Find("Effect").GetComponent<ParticleSystem>().isPlaying);
        Host.Hold(KeyCode.LeftArrow, 0.5f);
        Host.Hit("object");
        // The 348 degrees from the left turn, plus 0.4 after hitting an object.
        Assert.Equal(348.4f, Find("Ant1").transform.eulerAngles.y, 1);
        Host.Hit("fruit");
        Assert.Equal("2 / 2", Text("TargetText"));
        // The switch to LevelComplete comes after 54 frames and by 66 frames after the second
        // fruit; CurrentLevel1 then goes from 1 to 2.
        Host.Run(0.9f);
        Assert.Equal("FarmScene", Scene);
        Host.Run(0.2f);
        Assert.Equal("LevelComplete", Scene);
        Assert.Equal(2, Pref("CurrentLevel1"));

        Go("LcNext");
        Host.Hit("enemy");
        Assert.Equal("Dead", Find("Ant1").GetComponent<Animator>().state);
        // An enemy hides the in-game canvas at once; LevelFail follows between 1.4 and 1.6 s, that
        // is 84 and 96 frames.
        Assert.Null(Find("InGameCanvas"));
        Host.Run(1.4f);
        Assert.Equal("FarmScene", Scene);
        Host.Run(0.2f);
        Assert.Equal("LevelFail", Scene);

        Boot("CurrentLevel1=21");
        ToFarm();
        for (int i = 0; i < 42; i++)
        {
            Host.Hit("fruit");
        }
        Host.Run(1.1f);
        Assert.Equal("LevelComplete", Scene);
        Assert.Equal(6, Pref("CurrentLevel1"));
    }

    [Fact]
    public void InteriorLevelCountsSweetsAndGoesOnToTheNextLevel()
    {
        Boot("CurrentLevel1=5");
        ToInterior();
        Assert.Equal("0 / 2", Text("TargetText"));
        Host.Hit("fruit");
        Assert.Equal("0 / 2", Text("TargetText"));
        Host.Hold(KeyCode.RightArrow, 0.5f);
        Host.Hit("object");
        // 12 degrees to the right over 30 frames, plus 0.4 from the object.
        Assert.Equal(12.4f, Find("Ant").transform.eulerAngles.y, 1);
        Host.Hit("sweet");
        Host.Hit("sweet");
        Assert.Equal("2 / 2", Text("TargetText"));
        Host.Run(1.1f);
        Assert.Equal("LevelComplete", Scene);
        Assert.Equal(2, Pref("CurrentLevel2"));
        Go("LcNext");
        Assert.Equal("Interior", Scene);
        // Level 2 of the interior asks for 4.
        Assert.Equal("0 / 4", Text("TargetText"));
        Host.Hit("enemy");
        Assert.Null(Find("InGameCanvas"));
        Host.Run(1.6f);
        Assert.Equal("LevelFail", Scene);
    }

    static void PopsIn(float seconds, params string[] elements)
    {
        // Vector3.forward, (0, 0, 1), used as a scale means x and y start at zero while z is kept.
        // Only the last element is checked, since it pops in last.
        Assert.Equal(Vector3.forward, Find(elements.Last()).transform.localScale);
        Host.Run(seconds);
        Assert.All(elements, e => Assert.Equal(Vector3.one, Find(e).transform.localScale));
    }

    [Fact]
    public void ScreensPopTheirElementsInOneAfterAnother()
    {
        Boot();
        PopsIn(3.5f, "Ant", "TitleA", "TitleN", "TitleT", "Play", "More", "Noads");
        ToFarm();
        Go("HelpPlayButton");
        Host.Hit("fruit");
        Host.Hit("fruit");
        Host.Run(1.05f);
        PopsIn(3f, "Ant", "Title", "Next", "More", "Home");
        Go("LcNext");
        Host.Hit("enemy");
        Host.Run(1.55f);
        PopsIn(3f, "Ant", "Title", "Retry", "More", "Home");
    }

    [Fact]
    public void StorePurchasesAndRestoreNeedBoughtProducts()
    {
        Boot();
        Go("Store");
        Go("NoAds");
        Go("UnlockAnts");
        Go("Restore");
        // Unmarked products fail to buy and Restore finds nothing, so both prefs stay 0.
        Assert.Equal(0, Pref("NoAdsBuy"));
        Assert.Equal(0, Pref("TotalAntsUnlocked"));
        GoogleIAB.markBoughtForTest(NoAdsSku);
        GoogleIAB.markBoughtForTest(UnlockAntsSku);
        Go("NoAds");
        Assert.Equal(1, Pref("NoAdsBuy"));
        // Buying NoAds sets only its own pref.
        Assert.Equal(0, Pref("TotalAntsUnlocked"));
        Go("UnlockAnts");
        Assert.Equal(7, Pref("TotalAntsUnlocked"));

        // The second Boot clears the marks, so they are made again, and this time only Restore
        // grants them.
        Boot();
        Go("Store");
        GoogleIAB.markBoughtForTest(NoAdsSku);
        GoogleIAB.markBoughtForTest(UnlockAntsSku);
        Go("Restore");
        Assert.Equal(1, Pref("NoAdsBuy"));
        Assert.Equal(7, Pref("TotalAntsUnlocked"));
    }

    static float Closest(Transform mover, Vector3 point, float seconds)
    {
        float closest = float.MaxValue;
        // One frame per pass: 3.5 s gives 210 samples of the distance, and the smallest one is
        // returned.
        for (int i = 0; i < seconds * 60f; i++)
        {
            Host.Run(1f / 60f);
            closest = Math.Min(closest, Vector3.Distance(mover.position, point));
        }
        return closest;
    }

    [Fact]
    public void CarsDriveToTheirEndPointAndBackAgainAndAgain()
    {
        Boot("CurrentLevel1=2");
        ToFarm();
        Transform car = Find("Car").transform;
        Vector3 end = Find("CarEnd").transform.position;
        Vector3 start = new Vector3(-15f, 0f, 20f);
        // The start and CarEnd are 30 units apart; each 3.5 s window must bring the car near the
        // end, then back near the start, then to the end again.
        Assert.True(Closest(car, end, 3.5f) <= 0.3f);
        Assert.True(Closest(car, start, 3.5f) < 0.2f);
        Assert.True(Closest(car, end, 3.5f) <= 0.3f);
    }

    // Behind the target at that distance along its heading, facing the look target.
    static void Follows(string camera, Transform target, string look, float distance)
    {
        Transform eye = Find(camera).transform;
        // Only the target's heading counts here: its y angle turns +Z, and the eye's own height
        // stands in for the expected one.
        Vector3 behind = target.position - Quaternion.Euler(0f, target.eulerAngles.y, 0f) * Vector3.forward * distance;
        Near(new Vector3(behind.x, eye.position.y, behind.z), eye.position, 0.1f);
        Vector3 toLook = Find(look).transform.position - eye.position;
        // toLook divided by its length is the unit direction, compared with the eye's rotated
        // forward.
        Near(toLook * (1f / Vector3.Distance(toLook, Vector3.zero)), eye.rotation * Vector3.forward, 0.01f);
    }

    [Fact]
    public void CamerasFollowTheirAnt()
    {
        Boot("TotalAntsUnlocked=7", "CurrentLevel1=2");
        ToFarm(3);
        Host.Run(3f);
        Follows("Camera", Find("Ant3").transform, "FrontPoint", 10f);

        Boot("CurrentLevel1=5");
        ToInterior();
        Host.Hold(KeyCode.RightArrow, 1f);
        Host.Run(5f);
        Follows("Camera", Find("Ant").transform, "FrontPoint", 6f);
        // Scenes gives TopCamera no distance, so its 8 units come from FollowTarget itself.
        Follows("TopCamera", Find("Ant").transform, "FrontPoint", 8f);
    }

    [Fact]
    public void LevelRules()
    {
        // The clock reads minutes and seconds.
        Boot("CurrentLevel1=2");
        ToFarm();
        Host.Run(74f);
        // The label shows minutes and seconds with two digits each, so 01 : 15 is 75 s.
        Assert.Equal("01 : 15", Text("TimeText"));

        // Outside its own theme the farm shows the stored target unchanged.
        Boot("CurrentTheme=2", "LevelTarget=8", "DoneTarget=3");
        SceneManager.LoadScene("FarmScene");
        Host.Run(0.1f);
        // 3 / 8 is DoneTarget over LevelTarget, read from the prefs Boot set.
        Assert.Equal("3 / 8", Text("TargetText"));
    }
}
