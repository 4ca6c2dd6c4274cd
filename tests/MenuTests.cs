/*
 * Drives the menu end to end through MenuScene.Click and Send, then checks saved prefs, which
 * objects are shown, the overlay's alpha, bar fills, scales and the console text captured in
 * output. Click runs a full second after each click, so the state it leaves has settled. Where a
 * test looks partway through a fade or a grow-in, it uses Send and then short Engine.Run calls
 * instead. Restart rebuilds the objects, but static state carries over between restarts: the
 * prefs, AudioListener.volume, Time.timeScale, RCC_Settings.Instance and MainUtill.PlayBuySound.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test clears the saved prefs, loads a new menu scene with the example's own code and clicks
// as a user does; the tests of one class run one at a time, as the stand-ins hold static state.
public class MenuTests
{
    /// <summary>
    /// Collects every console line from construction on; the asserts search its text.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public MenuTests()
    {
        // Console is redirected before Restart so that prints made during Start are captured. The
        // prefs are wiped before Restart, so Start finds no saved keys.
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>
    /// One second of frames is enough for every script's Start to run on the freshly built scene.
    /// </summary>
    static void Restart()
    {
        MenuScene.Load();
        Engine.Run(1);
    }

    /// <summary>
    /// Objects keeps the last object made under a name, so Get("Coins") gives the level screen's
    /// label; the vehicle screen's label is reached through its script instead.
    /// </summary>
    static GameObject Get(string name) => MenuScene.Objects[name];
    static bool Shown(string name) => Get(name).activeSelf;
    static float Alpha() => Get("BlackScreen").GetComponent<Image>().color.a;

    /// <summary>
    /// Each Click settles for a second, so after these two clicks the level list is fully shown.
    /// </summary>
    static void OpenMissions()
    {
        MenuScene.Click("MainMenu OnClickNext");
        MenuScene.Click("VehicleSelection OnClickNext");
    }

    [Fact]
    public void FirstRunSeedsEachMissingKeyAndKeepsSavedOnes()
    {
        // GetInt also gives 0 for a missing key, so only V1L at 1 and PlayerCoins at 100 prove
        // that seeding happened.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 100, 0 },
            new[] { "Control", "Sound", "VS", "MS", "ML", "V1L", "V2L", "V3L", "V4L", "V5L", "V6L", "Mission", "PlayerCoins", "ModeSelection" }.Select(PlayerPrefs.GetInt));

        // After a restart, PlayerCoins and V3L keep their saved values, while V1L is expected back
        // at 1 even though 0 was saved.
        PlayerPrefs.SetInt("PlayerCoins", 40);
        PlayerPrefs.SetInt("V1L", 0);
        PlayerPrefs.SetInt("V3L", 1);
        Restart();
        Assert.Equal(40, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
        Assert.Equal(1, PlayerPrefs.GetInt("V3L"));
    }

    [Fact]
    public void ButtonSoundPlaysClickAndABuyRequestPlaysOnceOnTheNextFrame()
    {
        MenuScene.Click("MainUtill OnBtnClickSound");
        Assert.Contains("AudioSource plays click", output.ToString());

        // The flag is set twice before any frame runs; the buy sound must not play until a frame
        // runs, and then it must play exactly once.
        MainUtill.PlayBuySound = true;
        MainUtill.PlayBuySound = true;
        Assert.DoesNotContain("plays buy", output.ToString());
        Engine.Run(1);
        Assert.Single(output.ToString().Split('\n'), line => line.Contains("AudioSource plays buy"));
    }

    [Fact]
    public void DialogsOpenAndCloseAndYesQuits()
    {
        MenuScene.Click("MainUtill OnClickSetting");
        Assert.True(Shown("Setting"));
        MenuScene.Click("MainUtill DisableGameObject Setting");
        Assert.False(Shown("Setting"));
        MenuScene.Click("MainUtill EnableGameObject Insufficient");
        Assert.True(Shown("Insufficient"));
        MenuScene.Click("MainUtill OnClickExit");
        Assert.True(Shown("Exit"));

        // quitting is a static event, so this handler is attached only around the Yes click and
        // removed afterwards.
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        MenuScene.Click("MainUtill OnClickYes");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void EachStoreLinkOpensItsOwnAddress()
    {
        foreach (var click in new[] { "MainUtill OnClickMoreGames", "MainUtill OnClickRatesUs", "MainMenu OnClickMoreGames", "MainMenu OnClickRatesUs" })
            MenuScene.Click(click);
        var opened = output.ToString().Split('\n').Where(line => line.StartsWith("Application opens ")).ToList();
        // Four clicks must print four different "opens" lines, so no two buttons share an address.
        Assert.Equal(4, opened.Distinct().Count());
    }

    [Fact]
    public void ScreensFadeTheOverlayInAndOutAndSwitch()
    {
        // With timeScale left at 0.5, the restarted scene is expected to set it back to 1.
        Time.timeScale = 0.5f;
        Restart();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("BlackScreen"));
        Assert.Equal(0, Alpha());

        // Run(0.05) is 3 frames: the ad request, the overlay and both screens are already shown.
        // After 6 more frames the main menu has gone, and after 12 more the overlay has gone.
        MenuScene.Send("MainMenu OnClickNext");
        Engine.Run(0.05f);
        Assert.Contains("ConsoliAds: interstitial 0 asked for", output.ToString());
        Assert.True(Shown("BlackScreen") && Shown("VehicleSelection") && Shown("MainMenu"));
        Engine.Run(0.1f);
        Assert.False(Shown("MainMenu"));
        Engine.Run(0.2f);
        Assert.False(Shown("BlackScreen"));

        // No frame has run yet, so this screen swap happens within the click itself. 0.125 s later
        // the overlay's alpha is still strictly between 0 and 1.
        MenuScene.Send("VehicleSelection OnClickNext");
        Assert.True(Shown("BlackScreen") && Shown("LevelSelection") && !Shown("VehicleSelection"));
        Engine.Run(0.125f);
        Assert.InRange(Alpha(), 0.001f, 0.999f);
        Engine.Run(0.25f);
        Assert.False(Shown("BlackScreen"));

        MenuScene.Click("LevelSelection OnClickBack");
        Assert.True(Shown("VehicleSelection") && !Shown("LevelSelection"));
        MenuScene.Click("VehicleSelection OnClickBack");
        Assert.True(Shown("MainMenu") && !Shown("VehicleSelection"));
    }

    [Fact]
    public void MissionListUnlocksUpToTheSavedMissionAndSwitchesPages()
    {
        // With Mission saved as 3, six frames in, Mission0 is still growing toward scale 1. A
        // second later, buttons 0 to 3 are enabled, and the lock icon (child 1) shows on buttons 4
        // to 19.
        PlayerPrefs.SetInt("Mission", 3);
        MenuScene.Click("MainMenu OnClickNext");
        MenuScene.Send("VehicleSelection OnClickNext");
        Engine.Run(0.1f);
        Assert.InRange(Get("Mission0").transform.localScale.x, 0, 0.99f);
        Engine.Run(1);
        Assert.Equal("100", Get("LevelSelection").GetComponent<LevelSelection>().userCoin.text);
        for (int i = 0; i < 20; i++)
        {
            var button = Get("Mission" + i);
            Assert.Equal(i <= 3, button.GetComponent<Button>().enabled);
            Assert.Equal(i > 3, button.transform.GetChild(1).gameObject.activeSelf);
            Assert.Equal(1, button.transform.localScale.x);
        }

        // Switching pages sets the newly shown page's buttons to scale 1 and the hidden page's
        // buttons to 0.
        MenuScene.Click("LevelSelection OnClickRight");
        Assert.True(Shown("Panel2") && !Shown("Panel1"));
        Assert.Equal(1, Get("Mission10").transform.localScale.x);
        Assert.Equal(0, Get("Mission0").transform.localScale.x);
        MenuScene.Click("LevelSelection OnClickLeft");
        Assert.True(Shown("Panel1") && !Shown("Panel2"));
        Assert.Equal(1, Get("Mission0").transform.localScale.x);
        Assert.Equal(0, Get("Mission10").transform.localScale.x);
    }

    [Fact]
    public void PlayingAMissionSavesItAndLoadsTheRace()
    {
        OpenMissions();
        // Neither "20" nor the non-numeric "one" may show Loading or load a scene. No object is
        // named "one", so Send passes it on as the plain text.
        MenuScene.Click("LevelSelection OnClickPlayMission 20");
        MenuScene.Click("LevelSelection OnClickPlayMission one");
        Assert.False(Shown("Loading"));
        Assert.DoesNotContain("loads the scene", output.ToString());

        // 13 is accepted: Loading shows, MS is saved as 13 and the race scene is loaded.
        MenuScene.Click("LevelSelection OnClickPlayMission 13");
        Assert.True(Shown("Loading"));
        Assert.Equal(13, PlayerPrefs.GetInt("MS"));
        Assert.Contains("Application loads the scene Race_Track_Construction_Kit", output.ToString());
    }

    [Fact]
    public void BrowsingShowsEachVehicleWithItsPriceLockAndStats()
    {
        // V3L = 1 unlocks SchoolBus at index 2, so the second Right shows no lock.
        PlayerPrefs.SetInt("V3L", 1);
        MenuScene.Click("MainMenu OnClickNext");
        Assert.Equal("100", Get("VehicleSelection").GetComponent<VehicalSelection>().userCoin.text);
        MenuScene.Click("VehicleSelection OnClickRight");
        Assert.True(Shown("CityBus") && !Shown("Coach"));
        Assert.Equal("100", Get("Price").GetComponent<Text>().text);
        Assert.True(Shown("Lock") && Shown("UnlockBtn"));
        MenuScene.Click("VehicleSelection OnClickRight");
        Assert.False(Shown("Lock") || Shown("UnlockBtn"));

        // Four more Rights reach Sleeper at index 5. The bars must sit within 0.015 above its
        // speed of 0.9 and handling of 0.8.
        for (int i = 0; i < 4; i++) MenuScene.Click("VehicleSelection OnClickRight");
        Assert.True(Shown("Sleeper") && !Shown("Tourer"));
        Assert.Equal("2000", Get("Price").GetComponent<Text>().text);
        Assert.True(Shown("Lock"));
        Assert.InRange(Get("Speed").GetComponent<Image>().fillAmount, 0.9f, 0.915f);
        Assert.InRange(Get("Handling").GetComponent<Image>().fillAmount, 0.8f, 0.815f);

        // One Left goes back to Tourer at index 4, priced 1000 with power 0.7.
        MenuScene.Click("VehicleSelection OnClickLeft");
        Assert.True(Shown("Tourer") && !Shown("Sleeper"));
        Assert.Equal("1000", Get("Price").GetComponent<Text>().text);
        Assert.InRange(Get("Power").GetComponent<Image>().fillAmount, 0.7f, 0.715f);
    }

    [Fact]
    public void BuyingTakesAnExactBalanceAndRefusesTooFewCoins()
    {
        // CityBus costs 100, exactly the seeded balance, so buying it leaves 0 coins and unlocks
        // V2L.
        MenuScene.Click("MainMenu OnClickNext");
        MenuScene.Click("VehicleSelection OnClickRight");
        MenuScene.Click("VehicleSelection OnclickBuy");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V2L"));
        Assert.False(Shown("Lock") || Shown("UnlockBtn"));
        Assert.Contains("AudioSource plays buy", output.ToString());

        // SchoolBus costs 250 against a balance of 0: the Insufficient dialog shows and neither
        // the coins nor V3L change.
        MenuScene.Click("VehicleSelection OnClickRight");
        MenuScene.Click("VehicleSelection OnclickBuy");
        Assert.True(Shown("Insufficient"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("V3L"));
        Assert.True(Shown("Lock"));
    }

    [Fact]
    public void NextSavesTheVehicleShown()
    {
        // Two Rights from Coach reach index 2, which Next saves as VS.
        MenuScene.Click("MainMenu OnClickNext");
        MenuScene.Click("VehicleSelection OnClickRight");
        MenuScene.Click("VehicleSelection OnClickRight");
        MenuScene.Click("VehicleSelection OnClickNext");
        Assert.Equal(2, PlayerPrefs.GetInt("VS"));
        Assert.True(Shown("LevelSelection"));
    }

    /// <summary>
    /// The Where call must yield exactly one name, so exactly one tick may be shown; the two RCC
    /// flags must match the given values.
    /// </summary>
    static void AssertControl(string tick, bool accelerometer, bool steeringWheel)
    {
        Assert.Equal(new[] { tick }, new[] { "UITick", "SteeringTick", "TiltTick" }.Where(Shown));
        Assert.Equal(accelerometer, RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(steeringWheel, RCC_Settings.Instance.useSteeringWheelForSteering);
    }

    [Fact]
    public void ControlButtonsTickOneChoiceSaveItAndSetSteering()
    {
        // The control choices are saved as Tilt 2, Steering 1 and UI 0.
        MenuScene.Click("MainUtill OnClickTiltButton");
        AssertControl("TiltTick", true, false);
        Assert.Equal(2, PlayerPrefs.GetInt("Control"));
        MenuScene.Click("MainUtill OnClickSteeringButton");
        AssertControl("SteeringTick", false, true);
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
        MenuScene.Click("MainUtill OnClickUiButton");
        AssertControl("UITick", false, false);
        Assert.Equal(0, PlayerPrefs.GetInt("Control"));
    }

    [Fact]
    public void StartRestoresTheSavedControlAndLeavesAnyOtherValueAlone()
    {
        PlayerPrefs.SetInt("Control", 1);
        Restart();
        AssertControl("SteeringTick", false, true);

        // A Control value of 7 matches no choice, so no tick shows. The static RCC flags keep what
        // they held: accelerometer set true just before, and steering wheel still true from the
        // restart with Control 1.
        PlayerPrefs.SetInt("Control", 7);
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        Restart();
        Assert.DoesNotContain(new[] { "UITick", "SteeringTick", "TiltTick" }, Shown);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering && RCC_Settings.Instance.useSteeringWheelForSteering);
    }

    [Fact]
    public void SoundButtonsSwapMuteAndAreRestoredOnStart()
    {
        // Sound Off sets the volume to 0 and saves Sound as 1. The volume is then reset to 1 by
        // hand, so the restart must mute again from the saved value.
        MenuScene.Click("MainUtill OnClickSoundof");
        Assert.True(Shown("SoundOn") && !Shown("SoundOf"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));

        AudioListener.volume = 1;
        Restart();
        Assert.True(Shown("SoundOn") && !Shown("SoundOf"));
        Assert.Equal(0, AudioListener.volume);

        MenuScene.Click("MainUtill OnClickSoundon");
        Assert.True(Shown("SoundOf") && !Shown("SoundOn"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
    }
}
