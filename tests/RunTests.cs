/*
 * Shared helpers and tests for the run itself: starting from the menu, steering by swipes, pickups
 * and boosters, shields, obstacles and the save-me popup. StartRun is reused by the other test
 * classes as their way into a run; it clicks Go, waits 1.5 seconds and asserts the running state.
 * Runner is looked up on every access, so it refers to the PlayerControl object present at that
 * moment. The waits encode the booster, cooldown and popup durations that the assertions depend
 * on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static GameObject Runner { get { return Object.FindObjectOfType<PlayerControl>().gameObject; } }

    /// <summary>From the menu into a run of the selected character.</summary>
    public static void StartRun()
    {
        Play.Do("click Canvas OnGoButtonPressed", "wait 1.5");
        Assert.Equal(GameState.GameState, Play.State);
    }

    /// <summary>An item as a generator places it, in front of the runner.</summary>
    static void Spawn(string path)
    {
        // Spawned at the origin with no rotation; the tests then touch it by name.
        Object.Instantiate(Resources.Load<GameObject>(path), Vector3.zero, Quaternion.identity);
    }

    [Fact]
    public void GoBuildsTheRunnerInItsSavedClothes()
    {
        Play.Start();
        // The saved outfit string for character 0, Nova, selects jacket 1 and hat 2, which must
        // appear as cloned children of the runner.
        PlayerPrefs.SetString("0_Nova", "1|2|0|0|");
        Play.Do("click Canvas OnGoButtonPressed");
        Assert.True(Play.Active("LoadingBar"));
        // Right after Go the loading bar shows and the menu character plays its phone-removal
        // animation; 1.3 seconds later the run has begun.
        Assert.Equal("RemovePhone", Object.FindObjectOfType<AnimationEventReciever>().GetComponent<Animator>().currentState);
        Play.Do("wait 1.3");
        Assert.Equal(GameState.GameState, Play.State);
        var names = Runner.transform.Cast<Transform>().Select(t => t.name).ToList();
        Assert.Contains("Jacket1(Clone)", names);
        Assert.Contains("Hat2(Clone)", names);
        Assert.Equal(Runner.GetComponent<PlayerControl>(), Object.FindObjectOfType<CameraFollowPlayer>().player);
        Assert.Equal("Player", GameObject.Find("DEF-hips").tag);
        // The first run raises the run counter to 1, and no errors may be logged.
        Assert.Equal(1, PlayerPrefs.GetInt("RUN_CNT"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SwipesSteerWithCooldownsAndSpeedRises()
    {
        Play.Start();
        StartRun();
        // Each sideways swipe moves the runner 2 units: right from the middle gives 2, and two
        // lefts from there give 2 − 2 − 2 = −2.
        Play.Do("swipe right", "wait 0.5");
        Assert.Equal(2f, Runner.transform.position.x, 2);
        Play.Do("swipe left", "swipe left", "wait 0.5");
        Assert.Equal(-2f, Runner.transform.position.x, 2);

        // The second immediate jump is ignored, so only one 215 impulse is recorded. After 0.5
        // seconds a new jump is accepted and the recorded force sums to 430.
        Play.Do("swipe up", "swipe up");
        Assert.Equal(215f, Runner.GetComponent<Rigidbody>().addedForce.y);
        Play.Do("wait 0.5", "swipe up");
        Assert.Equal(430f, Runner.GetComponent<Rigidbody>().addedForce.y);
        Play.Do("swipe down");
        Assert.StartsWith("Down", Runner.GetComponent<Animator>().currentState);
        Assert.True(Runner.GetComponentInChildren<ParticleSystem>().isPlaying);

        // Shortly after the start the speed sits just above 17; set to 24.99, it stops at exactly
        // 25 a second later instead of passing it.
        Assert.InRange(Play.Controller.speed, 17.01f, 17.2f);
        Play.Controller.speed = 24.99f;
        Play.Do("wait 1");
        Assert.Equal(25f, Play.Controller.speed);
        // The distance label shows the distance rounded to whole meters, and the best distance is
        // already saved above 50.
        Assert.Equal(Play.Controller.distance.ToString("f0"), Play.Text("Distance"));
        Assert.True(PlayerPrefs.GetFloat("maxdistance") > 50f);
    }

    [Fact]
    public void PickupsCountAndBoostersRunOut()
    {
        Play.Start();
        StartRun();
        Play.Do("touch Star");
        Assert.Equal(1, Play.Controller.coinsThisGame);
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));

        Spawn("Items/Modifier/Modifier");
        Play.Do("touch Modifier");
        // With the modifier picked up and the daily modifier forced on, one more star lifts coins
        // from 1 to 5, so it adds 4.
        Play.Controller.dailyModifer = true;
        Play.Do("touch Star");
        Assert.Equal(5, Play.Controller.coins);
        Assert.Equal("5", Play.Text("Coins"));
        Assert.True(Play.Active("ModifierBar"));

        Spawn("Items/Key/Key");
        Spawn("Items/Chest/Chest");
        Spawn("Items/Shield/Shield");
        Spawn("Items/Magnet/Magnet");
        Play.Do("touch Key", "touch Case", "touch Shield", "touch Magnet");
        // The key adds one to the 3 starting keys, and the case is stored and flagged for this
        // run. The shield is kept as a count shown in the UI rather than being activated.
        Assert.Equal(4, PlayerPrefs.GetInt("key"));
        Assert.Equal(1, PlayerPrefs.GetInt("case"));
        Assert.True(Play.Controller.foundCaseInCurrentGame);
        Assert.Equal("1", Play.Text("ShieldsLeftText"));
        Assert.True(Play.Controller.magnet);
        // The magnet bar starts nearly full; after 5.1 seconds both magnet and modifier have
        // expired and the bar is hidden.
        Assert.InRange(GameObject.Find("MagnetBarFill").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.8f, 0.99f);

        Play.Do("wait 5.1");
        Assert.False(Play.Controller.magnet);
        Assert.False(Play.Controller.modifier);
        Assert.False(Play.Active("MagnetBar"));
    }

    [Fact]
    public void DoubleTapUsesAStoredShieldThatBlinksAtItsEnd()
    {
        Play.Start();
        StartRun();
        var reborn = Runner.GetComponent<PlayerRebornControls>();
        var forceField = GameObject.Find("ForceField").GetComponent<Renderer>();
        // With no stored shield, a double tap does nothing.
        Play.Do("doubletap");
        Assert.False(Play.Controller.shield);

        Play.Controller.UpdateShields(1);
        Play.Do("doubletap", "wait 0.1");
        Assert.True(Play.Controller.shield);
        Assert.Equal(0, Play.Controller.shields);
        Assert.True(forceField.enabled);
        // In the 30 frames after 4.4 seconds the force field renderer must switch off at least
        // once, the blink near the shield's end.
        Play.Do("wait 4.3");
        bool seenOff = false;
        for (int i = 0; i < 30; i++) { Host.Step(); seenOff |= !forceField.enabled; }
        Assert.True(seenOff);
    }

    [Fact]
    public void ObstacleEndsTheRunUnlessAShieldKicksItAway()
    {
        Play.Start();
        StartRun();
        // The cheat shield absorbs the first obstacle: the run goes on, the kick sound plays and
        // the obstacle is deactivated.
        Play.Controller.ActiveShieldCheat();
        Play.Do("touch Obstacle");
        Assert.False(GameManager.instance.GameOver);
        Assert.Contains(Runner.GetComponent<AudioSource>().played, c => c.name == "Kick");
        Assert.False(Play.Active("Obstacle"));

        // After 3.1 seconds the next obstacle ends the run and ragdolls the runner.
        Play.Do("wait 3.1", "touch NextPlatformTrigger", "touch Obstacle");
        Assert.True(GameManager.instance.GameOver);
        Assert.True(Runner.GetComponent<PlayerRagdollController>().isRagdoll);
        // The save-me popup appears between 1.0 and 1.1 seconds after the crash, showing the 3
        // keys.
        Play.Do("wait 0.9");
        Assert.False(Play.Active("SaveMePopup"));
        Play.Do("wait 0.2");
        Assert.True(Play.Active("SaveMePopup"));
        Assert.Equal("3", Play.Text("SaveMeKeys"));

        // Spending a key revives the runner under a constant shield and leaves 2 keys. The body
        // renderer then blinks while the ragdoll is off.
        Play.Do("click SaveMePopup OnUseLifeButtonPressed");
        Assert.False(GameManager.instance.GameOver);
        Assert.True(Play.Controller.constantShield);
        Assert.Equal(2, PlayerPrefs.GetInt("key"));
        var body = Runner.GetComponentInChildren<SkinnedMeshRenderer>();
        bool blinked = false;
        for (int i = 0; i < 30; i++) { Host.Step(); blinked |= !body.enabled; }
        Assert.True(blinked);
        Assert.False(Runner.GetComponent<PlayerRagdollController>().isRagdoll);
    }

    [Fact]
    public void SaveMeWithoutKeysAsksTheStoreAndCountsDown()
    {
        Play.Start();
        // Removing the 3 starting keys leaves none, so using a life goes to the store; its failed
        // purchase is counted once and hides the popup.
        Play.Controller.UpdateKeys(-3);
        StartRun();
        int failed = 0;
        GameController.OnPurchaseFailed.AddListener(() => failed++);
        Play.Do("touch Obstacle", "wait 1.1", "click SaveMePopup OnUseLifeButtonPressed");
        Assert.Equal(1, failed);
        Assert.False(Play.Active("SaveMePopup"));
        Play.Do("wait 1.1");
        var saveMe = Object.FindObjectOfType<SaveMePopupController>();
        // A second later the save-me countdown amount is just under 5; after five more seconds the
        // popup has given way to the game-over popup.
        Assert.InRange(saveMe.amount, 4.8f, 5f);
        Play.Do("wait 5");
        Assert.False(Play.Active("SaveMePopup"));
        Assert.True(Play.Active("GameOverPopup"));
    }
}
