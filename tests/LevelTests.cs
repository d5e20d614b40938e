using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each job of a level, played through the example's scene as a player would
public class LevelTests
{
    LevelScene level;
    StringWriter log = new StringWriter();

    // starts the scene with the menus' PlayerPrefs, plays the commands, returns the last screen
    string Play(string prefs, params string[] commands)
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        level = LevelScene.Start(prefs.Split(' '));
        foreach (string command in commands)
            level.Do(command);
        return level.Show();
    }

    GameObject Car => level.gamePlay.PlayerVehicle;

    [Fact]
    public void StartCountsDownThenShowsTheHud()
    {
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
        Assert.Null(GameObject.FindWithTag("Task"));
        Assert.Equal("Car2(Clone)", Car.name);
    }
}
