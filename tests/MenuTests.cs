/*
 * Drives the game from a first launch through its main menu and checks that each choice shows on
 * screen, lands in PlayerPrefs or the host's records, and outlives a relaunch. Play.Start makes a
 * new data folder for each test and Play.Restart launches again on that same folder, so a value
 * asserted after a restart can only have come from what the earlier launch saved. Tests run one at
 * a time because the game, PlayerPrefs and the host are shared static state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Returns the sprite name of the Image on the active object with this name; a missing object
    /// or sprite fails the test with a null reference, not an assertion.
    /// </summary>
    static string Sprite(string image) { return GameObject.Find(image).GetComponent<Image>().sprite.name; }

    [Fact]
    public void CarouselMovesAndTheChoiceIsKept()
    {
        Play.Start();
        Assert.Equal("Nova", Play.Text("CharName"));
        Play.Do("click Canvas OnSelectUpButtonPressed");
        Assert.Equal("Orbit", Play.Text("CharName"));
        Assert.Equal("slot_selected", Sprite("Slot1"));
        Assert.Equal("slot", Sprite("Slot0"));
        Play.Do("click Canvas OnSelectDownButtonPressed", "click Canvas OnSelectDownButtonPressed");
        Assert.Equal("Kristina", Play.Text("CharName"));
        // Three carousel moves from Nova must leave the saved index at 8, so the index is written
        // on each move and not only when a character is chosen.
        Assert.Equal(8, PlayerPrefs.GetInt("CURRENT_CHAR_INDEX"));
        Play.Do("click Canvas OnSelectCharButtonPressed 3");
        // The selected object name carries an index prefix and a "(Clone)" suffix, and
        // getClearName must strip both to give the bare name.
        Assert.Equal("3_Jay Fenwick(Clone)", Selector.instance.GetNameSelected());
        Assert.Equal("Jay Fenwick", Selector.instance.getClearName);

        // Same data folder, so the carousel opening on Jay Fenwick with Slot3 highlighted proves
        // the choice was read back from storage.
        Play.Restart();
        Assert.Equal("Jay Fenwick", Play.Text("CharName"));
        Assert.Equal("slot_selected", Sprite("Slot3"));
    }

    [Fact]
    public void SettingsTogglesAreKeptAndLinksOpen()
    {
        Play.Start();
        Play.Do("click Canvas OnSettingsButtonPressed", "click SettingsUI OnToggleMusicPressed", "click SettingsUI OnToggleSoundsPressed");
        Assert.Equal("music_off", Sprite("SettingsUIMusic"));
        Assert.Equal(0, PlayerPrefs.GetInt("music_enabled"));
        Assert.Equal(0, PlayerPrefs.GetInt("sounds_enabled"));
        Assert.Equal(0f, GameManager.instance.source.volume);
        Play.Do("click SettingsUI OpenPrivacy", "click SettingsUI OpenRateLink");
        Assert.Equal(2, Host.OpenedUrls.Count);

        Play.Restart();
        Assert.False(GameManager.instance.isMusicEnabled);
        Assert.False(GameManager.instance.isSoundsEnabled);
    }

    [Fact]
    public void RatePromptComesSometimesUntilTurnedOff()
    {
        Play.Start();
        // The prompt appears only on some returns to the menu, so this tries up to 40 cycles; the
        // default seed 1 makes the count the same on every run.
        for (int i = 0; i < 40 && !Play.Active("RateNotification"); i++)
            Play.Do("wait 11", "click Canvas OnSettingsButtonPressed", "click Canvas OnBackButtonPressed");
        Assert.True(Play.Active("RateNotification"));
        Play.Do("click Canvas OpenRateUrl", "click Canvas OnDontShowRatePopupNotification", "click Canvas ShowNotification false");
        Assert.Contains("play.google.com", Host.OpenedUrls.Last());
        Assert.False(PopupMessageManager.isRateNotificationEnabled);
        // Ten more cycles without the prompt show the "don't show" choice holds.
        for (int i = 0; i < 10; i++)
            Play.Do("wait 11", "click Canvas OnSettingsButtonPressed", "click Canvas OnBackButtonPressed");
        Assert.False(Play.Active("RateNotification"));
    }

    [Fact]
    public void BackKeyOffersExitInTheMenuAndReturnsElsewhere()
    {
        Play.Start();
        Play.Do("back");
        Assert.True(Play.Active("ExitPopup"));
        Assert.True(Time.timeScale < 0.001f);
        Play.Do("click ExitPopup OnNoButtonPressed");
        Assert.Equal(1f, Time.timeScale);
        Play.Do("back", "click ExitPopup OnYesButtonPressed");
        Assert.True(Host.QuitWasRequested);

        // After quit is requested the game keeps running here, so the test closes the popup and
        // goes on to check back in the shop, where it closes the prizes popup before it leaves the
        // shop state.
        Play.Do("click ExitPopup OnNoButtonPressed", "click Canvas OnShopButtonPressed", "click Canvas OnShowMagicBoxPrizesButtonPressed", "back");
        Assert.False(Play.Active("PrizesPopup"));
        Assert.Equal(GameState.ShoppingState, Play.State);
        Play.Do("back");
        Assert.Equal(GameState.LaunchState, Play.State);
        RunTests.StartRun();
        Play.Do("back");
        Assert.Equal(GameState.GameState, Play.State);
    }

    [Fact]
    public void BestDistanceGoesToTheLeaderboardOnPauseAndInTheMenu()
    {
        Play.Start();
        Assert.Equal(0, Host.ReportedScores["best_distance"]);
        RunTests.StartRun();
        Play.Do("wait 2", "click Canvas OnPauseButtonPressed");
        long best = Host.ReportedScores["best_distance"];
        Assert.Equal(Mathf.RoundToInt(Play.Controller.maxDistance), best);
        // Two seconds of running must cover more than 30 distance units, so the saved best is a
        // real run and not the launch's zero.
        Assert.True(best > 30);
        Assert.Equal(Play.Controller.maxDistance, PlayerPrefs.GetFloat("maxdistance"));
        Play.Do("click PauseUI OnLeaveButtonPressed", "wait 0.1");
        Assert.Equal(best, Host.ReportedScores["best_distance"]);
        Assert.Equal(best.ToString(), Play.Text("BestDistanceText"));
    }
}
