/*
 * Plays the level through LevelScene's text commands, as a player would type them. Each Play
 * clears PlayerPrefs, starts a fresh scene with the given prefs and sends it to the console. Do
 * then continues the running scene, so one test can chain several steps. The checks read three
 * things: the last screen from Show, the console log of earlier screens and messages, and the
 * prefs the game saved.
 */
using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

// What a level does, played through the example's scene as a player would
public class LevelTests
{
    LevelScene level;
    /// <summary>
    /// There is one writer for each test, shared by every Play in that test. So a later check on
    /// log.ToString() also sees output from earlier runs.
    /// </summary>
    StringWriter log = new StringWriter();

    // starts the scene with the menus' PlayerPrefs, plays the commands, returns the last screen
    string Play(string prefs, params string[] commands)
    {
        // Clearing the prefs keeps values from earlier runs out of this one.
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        // "FreeRun car=2" splits into a scene name and one pref.
        level = LevelScene.Start(prefs.Split(' '));
        return Do(commands);
    }

    string Do(params string[] commands)
    {
        foreach (string command in commands)
            level.Do(command);
        return level.Show();
    }

    /// <summary>
    /// Read fresh on every use, because a rebuild spawns a new car.
    /// </summary>
    GameObject Car => level.gamePlay.PlayerVehicle;

    [Fact]
    public void StartCountsDownThenShowsTheHud()
    {
        // Five seconds covers the count of 3, 2, 1 and GO!. The screens printed along the way land
        // in the log.
        string screen = Play("car=1", "wait 5");
        Assert.Contains("Count: 2 |", log.ToString());
        Assert.Contains("Count: 1 |", log.ToString());
        Assert.Contains("Count: GO! |", log.ToString());
        // level 1 is layout 1: 2 spots, 60 + 10 + 2 s for car 1, less the second since GO!
        Assert.StartsWith("Coin_txt: 0 | PText: 100 % | parking_txt: P : 2 | Distance_Text: LEVEL : 1 | Time: Time : 71 |", screen);
        Assert.Contains("Tutorial: Steer with the joystick", screen);
        Assert.Equal("Car1(Clone)", Car.name);

        screen = Play("FreeRun car=2", "wait 5");
        Assert.Contains("parking_txt: P : 0 |", screen);
        // FreeRun leaves no spot tagged "Task".
        Assert.Null(GameObject.FindWithTag("Task"));
        Assert.Equal("Car2(Clone)", Car.name);
    }

    [Fact]
    public void ParkingEverySpotCompletesTheLevel()
    {
        Play("car=1", "wait 5");
        GameObject spot = GameObject.FindWithTag("Task");
        string screen = Do("park");
        // The parked spot is switched off and its map item hidden, leaving 1 of the layout's 2
        // spots.
        Assert.False(spot.activeInHierarchy);
        Assert.False(spot.GetComponent<bl_MiniMapItem>().enabled);
        Assert.Contains("Coin_txt: 100 | PText: 100 % | parking_txt: P : 1 |", screen);
        Assert.Contains("CoinText: + 100", screen);
        Assert.Contains("Sound: coin gained", log.ToString());

        screen = Do("park", "wait 2");
        // 2 parked, life 100, and 72 s less the 3 s played since GO!
        Assert.Contains("State: LEVEL COMPLETE | score_txt: Score : " + (2 * 100 + 100 * 10 + 69 * 10) + " |", screen);
        // After the level ends, the end panel's text steps from score to time to coins, one second
        // apart.
        Assert.Contains("score_txt: Time : 69 |", Do("wait 1"));
        Assert.Contains("score_txt: Coin : 200 |", Do("wait 1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Level"));
        Assert.Equal(200 + 200, PlayerPrefs.GetInt("Coin"));
        // 2 * 100 + 100 * 10 + 69 * 10 = 200 + 1000 + 690 = 1890, the score shown above.
        Assert.Equal(1890, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void ProgressIsSavedOnlyOnTheNewestLevelBelow20()
    {
        // layout 2: 3 spots
        string screen = Play("car=2 CurrentLevel=2 Car2Level=3", "wait 5", "park", "park", "park", "wait 3");
        Assert.Contains("State: LEVEL COMPLETE |", screen);
        // Completing level 2 leaves Car2Level at 3, since level 3 was already reached. Level 20
        // uses layout 2, so three parks finish it too.
        Assert.Equal(3, PlayerPrefs.GetInt("Car2Level"));

        screen = Play("car=4 CurrentLevel=20 LevelCompleted=19", "wait 5", "park", "park", "park", "wait 3");
        Assert.Contains("State: ALL LEVELS COMPLETE |", screen);
        Assert.Equal(19, PlayerPrefs.GetInt("LevelCompleted"));
    }

    [Fact]
    public void CrashCostsLifeAndCoinsOnBGOrAboveSpeed20()
    {
        Play("car=1 Coin=100", "wait 5");
        string hud = Do("crash 20");
        // A speed of 20 costs nothing, while 25 costs 75 of the 100 life and 20 coins.
        Assert.Contains("Coin_txt: 100 | PText: 100 % |", hud);
        string screen = Do("crash 25");
        Assert.Contains("Coin_txt: 80 | PText: 25 % |", screen);
        Assert.Contains("CoinText:  -20", screen);
        Assert.Contains("Sound: crash", log.ToString());
        Assert.Contains("Vibrate", log.ToString());
        // a second hit within 2 s of play costs nothing
        Assert.Contains("Coin_txt: 80 | PText: 25 % |", Do("crash 25"));
        // After 3 s, a BG hit at only speed 5 still costs 15 life and 20 coins.
        Assert.Contains("Coin_txt: 60 | PText: 10 % |", Do("wait 3", "crash 5 bg"));
    }

    [Fact]
    public void CoinsNeverGoBelowZero()
    {
        // 10 coins less 20 stops at 0. The next loss is refused, and the refusal is logged.
        Play("car=1 Coin=10", "wait 5", "crash 25");
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Do("wait 3", "crash 5 bg");
        Assert.Contains("Can't update Coin", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void LifeRunsOutWithFewCoinsFailsTheLevel()
    {
        // parking gives 100 coins, two crashes take 40: too few for more life
        string screen = Play("car=1", "wait 5", "park", "crash 25", "wait 3", "crash 5 bg", "wait 3", "crash 34");
        Assert.Contains("State: LEVEL FAILED | score_txt: Score : 100 |", screen);
        Assert.Equal(60 + 50 - 20, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void MoreLifeForCoinsOrFail()
    {
        // With 200 coins, running out of life offers more life and pauses time.
        string screen = Play("car=1 Coin=200", "wait 5", "crash 34");
        Assert.StartsWith("MoreLife:", screen);
        Assert.Equal(0, Time.timeScale);
        screen = Do("click getMoreLife", "wait 1");
        // 200 less 20 for the crash and 100 for more life leaves 80, and life comes back to 50%.
        Assert.Contains("Coin_txt: 80 | PText: 50 % |", screen);
        Assert.Equal(1, Time.timeScale);

        Play("car=1 Coin=200", "wait 5", "crash 34");
        Assert.Contains("State: LEVEL FAILED |", Do("click cancelMoreLife"));
    }

    [Fact]
    public void TimeRunsOutOffersMoreTimeThenEndsTheLevel()
    {
        // 72 s from GO!, at about 4 s
        string screen = Play("car=1 Coin=100 UIcheck=6", "wait 77");
        Assert.StartsWith("MoreTime:", screen);
        // Buying more time takes all 100 coins. The level gets about 30 s more, so 29 shows after
        // one second.
        Assert.Contains("Coin_txt: 0 | PText: 100 % | parking_txt: P : 2 | Distance_Text: LEVEL : 1 | Time: Time : 29 |", Do("click getMoreTime", "wait 1"));
        // no coins left for more
        Do("wait 30");
        Assert.Contains("State: TIME UP | score_txt: Score : 0 |", log.ToString());

        Play("car=1 Coin=100", "wait 77");
        Assert.Contains("State: TIME UP |", Do("click cancelMoreTime"));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play("car=1", "wait 5");
        AudioSource sound = level.gamePlay.GetComponent<AudioSource>();
        // Escape pauses: time stops, the sound mutes and the controls turn off. A second Escape
        // undoes each of these.
        Assert.StartsWith("State: PAUSED |", Do("key Escape"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(sound.mute);
        Assert.False(level.gamePlay.GetComponent<Mcontroll>().carControlMode);

        Assert.StartsWith("Coin_txt:", Do("key Escape"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(sound.mute);
        Assert.True(level.gamePlay.GetComponent<Mcontroll>().carControlMode);
    }

    [Fact]
    public void TutorialOfTheControllerShowsOnLevel1Until6Times()
    {
        // Controller=1 picks the tilt text. Hiding it raises UIcheck from 5 to 6, and at 6 no
        // tutorial is shown.
        Assert.Contains("Tutorial: Tilt the phone to steer", Play("car=1 Controller=1 UIcheck=5", "wait 5"));
        Assert.DoesNotContain("Tutorial", Do("click hideTutorial"));
        Assert.Equal(6, PlayerPrefs.GetInt("UIcheck"));
        Assert.DoesNotContain("Tutorial", Play("car=1 UIcheck=6", "wait 5"));
    }

    [Fact]
    public void MiniMapHidesAndShows()
    {
        // hideMiniMap toggles: the button reads "+" while the map is hidden and "-" while it is
        // shown.
        Assert.Contains("miniMapButton: +", Play("car=1", "wait 5", "click hideMiniMap"));
        Assert.False(level.gamePlay.MiniMap.activeSelf);
        Assert.Contains("miniMapButton: -", Do("click hideMiniMap"));
        Assert.True(level.gamePlay.MiniMap.activeSelf);
    }

    [Fact]
    public void ResetPutsTheCarBackAtItsStartPoint()
    {
        // level 2 is layout 2, at the second start point
        Play("car=1 CurrentLevel=2 Car1Level=1", "wait 5", "park");
        // The car is given speed first, so the check shows that the reset also stops it.
        Car.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
        Assert.EndsWith("car at (0, 0, -10)", Do("click resetPostion"));
        Assert.Equal(0, Car.GetComponent<Rigidbody>().velocity.magnitude);
    }

    [Fact]
    public void WarningCancelGoesBackToPlay()
    {
        Play("car=1 UIcheck=6", "wait 5");
        // Showing only panel 4, the warning, sets up the cancel.
        level.gamePlay.SetActiveItem(new[] { 4 });
        Assert.StartsWith("Coin_txt:", Do("click warning_cancel"));
    }

    [Fact]
    public void LeavingTheLevelLoadsTheNextOrTheMenus()
    {
        // Next from level 1 loads level 2 and saves it as CurrentLevel. Retry then replays that
        // same level.
        Assert.Contains("LEVEL : 2", Play("car=1", "click Next", "wait 5"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Contains("LEVEL : 2", Do("click Retry", "wait 5"));

        // Level, Menu and Quit_app load scenes other than GamePlay and FreeRun, so Do returns
        // false. UINumber is 2 after Level and 0 after Menu.
        Assert.False(level.Do("click Level"));
        Assert.Contains("Load scene MainMenu", log.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt("UINumber"));
        Play("car=1");
        Assert.False(level.Do("click Menu"));
        Assert.Equal(0, PlayerPrefs.GetInt("UINumber"));
        Play("car=1");
        Assert.False(level.Do("click Quit_app"));
        Assert.Contains("Load scene LevelSelection", log.ToString());
    }

    [Fact]
    public void HouseAdOpensTheGameItPicked()
    {
        // AdNumber is static and outlives a Play, so it is set before the scene starts. The check
        // only asks that AD1 logs exactly one Open line with that prefix.
        RandomAd.AdNumber = -1;
        Play("car=1", "wait 5", "key Escape", "wait 1", "click AD1");
        Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("Open https://play.google.com/store/apps/details?id=com.dordelix."));
    }

    [Fact]
    public void ShopUpgradesScaleTheCarFromHalfToFull()
    {
        // acceleration 3 of 5, top speed 2 of 5, handling none: at least a tenth
        Play("car=1 1_shope_1_1=2 1_shope_1_4=1 1_shope_2_2=2", "wait 1");
        CarController car = Car.GetComponent<CarController>();
        // Each value is half the car's base plus that half times the upgrade fraction. For car 1,
        // torque 2000 gives 1000 + 600 = 1600, reverse 150 gives 75 + 45, top speed 150 gives 75 +
        // 30, and steer 0.6 gives 0.3 + 0.03.
        Assert.Equal(1000 + 1000 * 0.6f, car.m_FullTorqueOverAllWheels, 3);
        Assert.Equal(75 + 75 * 0.6f, car.m_ReverseTorque, 3);
        Assert.Equal(75 + 75 * 0.4f, car.m_Topspeed, 3);
        Assert.Equal(0.3f + 0.3f * 0.1f, car.m_SteerHelper, 3);
    }
}
