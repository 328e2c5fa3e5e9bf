/*
 * Drives whole runs through the Play harness to check mission payouts and growth, pausing, the
 * game-over popup and its choices, a case opened at game over, and the platform and tutorial
 * stream. Tests reach the running state through RunTests.StartRun, so they depend on its
 * click-and-wait sequence. Saved values are written to PlayerPrefs before Play.Restart so the
 * restarted game starts from them. Results are read back from PlayerPrefs, UI texts and the
 * GameController exposed as Play.Controller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunFlowTests
{
    [Fact]
    public void RunMissionPaysThreeQuartersAndTheNextIsHarder()
    {
        Play.Start();
        // The mission string is written between Quit and Restart so the restarted game begins with
        // it.
        Play.Quit();
        PlayerPrefs.SetString("mission", "1|50|0|");
        Play.Restart();
        Play.Do("click Canvas OnMissionButtonPressed");
        Assert.Equal("Run 50 meters", Play.Text("MissionTask"));
        // The prize is three quarters of the 50-meter target, 37.5, shown as 38.
        Assert.Equal("38", Play.Text("MissionPrize"));
        Play.Do("click Canvas OnBackButtonPressed");
        RunTests.StartRun();
        // Three and a half seconds of running cover the 50 meters: by then the prize is in the
        // saved coins and the notification animation is playing.
        Play.Do("wait 3.5");
        Assert.Equal(38, PlayerPrefs.GetInt("coins"));
        Assert.Equal("38", Play.Text("MissionNotificationPrize"));
        Assert.Equal("Notification", GameObject.Find("MissionNotification").GetComponent<Animator>().currentState);
        var next = Play.Controller.currentMission;
        // A Run follow-up is expected at 55, the old 50 plus ten percent; a Collect follow-up is
        // expected at 500.
        Assert.Equal(next.GetMissionType() == MissionType.Run ? 55 : 500, next.GetNumericIndicator());
    }

    [Fact]
    public void CollectMissionGrowsTenPercentFromTheStoredTarget()
    {
        Play.Start();
        PlayerPrefs.SetInt("MISSION_COLLECT", 500);
        PlayerPrefs.SetInt("MISSION_RUN", 1000);
        // Six draws are taken so that both mission types show up; each grows ten percent from its
        // stored target, 500 to 550 and 1000 to 1100.
        var grown = Enumerable.Range(0, 6).Select(i => GenerateMissions.Generate()).ToList();
        Assert.Contains(grown, m => m.GetMissionType() == MissionType.Collect);
        Assert.Contains(grown, m => m.GetMissionType() == MissionType.Run);
        Assert.Equal(550, grown.First(m => m.GetMissionType() == MissionType.Collect).GetNumericIndicator());
        Assert.Equal(1100, grown.First(m => m.GetMissionType() == MissionType.Run).GetNumericIndicator());

        Play.Quit();
        // With a collect target of 3, the first two stars add one coin each and the third
        // completes the mission, so the total is 3 stars plus a payout of 2.
        PlayerPrefs.SetString("mission", "0|3|0|");
        Play.Restart();
        RunTests.StartRun();
        Play.Do("touch Star", "touch Star");
        Assert.Equal(2, PlayerPrefs.GetInt("coins"));
        Play.Do("touch Star");
        Assert.Equal(3 + 2, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void PauseResumesAfterCountdownAndLeavesToTheMenu()
    {
        Play.Start();
        RunTests.StartRun();
        Play.Do("click Canvas OnPauseButtonPressed");
        Assert.Equal(GameState.Pause, Play.State);
        Assert.True(Play.Active("PauseMissionTask"));
        var panel = GameObject.Find("PausePanel");
        Play.Do("click PauseUI OnOpenSettingsButton");
        Assert.True(Play.Active("PauseSettings"));
        // Closing settings and resuming starts a countdown that reads 3 after 0.2 seconds; 2.9
        // seconds later play has resumed.
        Play.Do("click PauseSettings CloseButton", "click PauseUI OnResumeButtonPressed", "wait 0.2");
        Assert.Equal("3", Play.Text("CountdownText"));
        Play.Do("wait 2.9");
        Assert.Equal(GameState.GameState, Play.State);
        Assert.True(panel.activeSelf);

        // Leaving from pause returns to the menu state, destroys the runner and shows the selected
        // character's name.
        Play.Do("click Canvas OnPauseButtonPressed", "click PauseUI OnLeaveButtonPressed", "wait 0.2");
        Assert.Equal(GameState.LaunchState, Play.State);
        Assert.Null(Object.FindObjectOfType<PlayerControl>());
        Assert.Equal("Nova", Play.Text("CharName"));
    }

    /// <summary>
    /// Ends a fresh run after two stars, so callers can expect 2 coins; 6.5 seconds after the
    /// obstacle the game-over popup must be up.
    /// </summary>
    static void EndRun()
    {
        RunTests.StartRun();
        Play.Do("touch Star", "touch Star", "touch Obstacle", "wait 6.5");
        Assert.True(Play.Active("GameOverPopup"));
    }

    [Fact]
    public void GameOverShowsTheRunAndItsChoices()
    {
        Play.Start();
        EndRun();
        Assert.Equal("2", Play.Text("GameOverCoins"));
        Assert.Equal(Mathf.FloorToInt(Play.Controller.distance).ToString(), Play.Text("GameOverDistance"));
        // Watching the ad doubles the 2 run coins to 4 and hides its button.
        Play.Do("click GameOverPopup WatchAdButtonHandler");
        Assert.Equal(4, PlayerPrefs.GetInt("coins"));
        Assert.False(Play.Active("WatchAdButton"));

        // Using a life spends one of the 3 starting keys, leaving 2, and resumes the run.
        Play.Do("click GameOverPopup OnUseLifeButtonPressed");
        Assert.False(Play.Active("GameOverPopup"));
        Assert.Equal(GameState.GameState, Play.State);
        Assert.Equal(2, Play.Controller.key);

        // Playing again from a second game over starts a new run, which the run counter records as
        // 2.
        Play.Do("touch Obstacle", "touch NextPlatformTrigger", "touch Obstacle", "wait 6.5", "click GameOverPopup HandlePlayButton", "wait 2.5");
        Assert.Equal(GameState.GameState, Play.State);
        Assert.Equal(2, PlayerPrefs.GetInt("RUN_CNT"));
        Play.Do("touch Obstacle", "wait 6.5", "click GameOverPopup HandleShopButton", "wait 0.2");
        Assert.Equal(GameState.ShoppingState, Play.State);
    }

    [Fact]
    public void ACaseFoundInTheRunOpensAtGameOver()
    {
        Play.Start();
        RunTests.StartRun();
        Object.Instantiate(Resources.Load<GameObject>("Items/Chest/Chest"));
        Play.Do("touch Case", "touch Obstacle", "wait 6.3");
        // 6.3 seconds after the obstacle the found case is already opening in the game-over flow.
        // A second later its prize is shown, the in-run flag is cleared and no case is left
        // stored. This differs from the pickups test, where a touched case is stored as 1.
        Assert.True(Object.FindObjectOfType<CaseViewController>().getIsOpreningProcess);
        Play.Do("wait 1");
        Assert.NotEqual("", Play.Text("CasePrize"));
        Assert.False(Play.Controller.foundCaseInCurrentGame);
        Assert.Equal(0, PlayerPrefs.GetInt("case"));
        Play.Do("click CaseView OnCloseButtonPressed", "click GameOverPopup OnLeaveButtonPressed", "wait 0.2");
        Assert.Equal(GameState.LaunchState, Play.State);
    }

    [Fact]
    public void PlatformsAppearAheadTutorialFirstAndGoBehind()
    {
        Play.Start();
        RunTests.StartRun();
        Play.Do("touch NextPlatformTrigger");
        var tutorial = GameObject.Find("TutorialPlatform(Clone)");
        // The first platform spawned after the trigger is the tutorial platform, placed at z 45.
        Assert.Equal(45f, tutorial.transform.position.z);
        Play.Do("touch GroundDestroyer Platform0(Clone)");
        Assert.Null(GameObject.Find("Platform0(Clone)"));

        var directions = new List<int>();
        int lost = 0;
        // Listeners on the static tutorial events record each raised value. Touching the left
        // trigger must raise one Left direction change and one lost-direction event.
        TutorialController.OnChangeDirectionEvent.AddListener(directions.Add);
        TutorialController.OnLostDirectionEvent.AddListener(() => lost++);
        Play.Do("touch TutorialLeft");
        Assert.Equal(new List<int> { (int)TutorialTriggerDirection.Left }, directions);
        Assert.Equal(1, lost);
        Play.Do("touch TutorialPass");
        // Passing the tutorial saves the flag and hides the tutorial UI; after that the next
        // trigger spawns a regular platform, numbered 0 or 1.
        Assert.True(SaveLoadData.isTutorialPassed);
        Assert.False(Play.Active("TutorialUI"));

        Play.Do("touch NextPlatformTrigger");
        Assert.NotNull(GameObject.Find("Platform0(Clone)") ?? GameObject.Find("Platform1(Clone)"));
    }
}
