/*
 * Checks the start of the game: the menu's default and saved counts after the intro, and that
 * tapping skips a logo so the Main scene loads sooner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void IntroLogosThenMenuShowsSavedCounts()
    {
        Play.Start();
        Assert.Equal(GameState.LaunchState, Play.State);
        Assert.Equal("3", Play.Text("MenuKeys"));
        Assert.Equal("0", Play.Text("MenuCoins"));
        // A fresh start owns Nova's jacket 0 and has 3 keys and no coins.
        Assert.Equal(1, PlayerPrefs.GetInt("Nova@0@0"));

        PlayerPrefs.SetInt("coins", 1234);
        PlayerPrefs.SetInt("shield", 2);
        PlayerPrefs.SetFloat("maxdistance", 321f);
        Play.Restart();
        Assert.Equal("1234", Play.Text("MenuCoins"));
        Assert.Equal("2", Play.Text("ShieldCountText"));
        Assert.Equal("321", Play.Text("BestDistanceText"));
    }

    [Fact]
    public void TapSkipsALogo()
    {
        Play.Start();
        Scenes.Start(Play.Data);
        // Two taps after half a second must bring up the Main scene within 0.2 seconds.
        Play.Do("wait 0.5", "tap", "tap");
        Play.Until(() => Host.LoadedScene == "Main", 0.2f);
    }
}
