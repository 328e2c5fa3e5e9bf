/*
 * Checks features that reach outside the game: the daily bonus timed by a time server, screenshot
 * sharing, the debug GUI and tools, the ragdoll bones, and the camera and scenery components.
 * Network time comes from a local TimeServer, which the game reaches through
 * HttpClient.DefaultProxy; the previous proxy is saved first and restored in a finally block.
 * Shared posts are read back as text files named by network in the Shared folder under Play.Data.
 * Clicks at given GUI coordinates are each checked by the side effect they produce.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void DailyBonusFromTheTimeServerOnceADay()
    {
        IWebProxy previous = HttpClient.DefaultProxy;
        var server = new TimeServer(0);
        // Pointing the default proxy at the local server's port sends the game's HTTP requests
        // there; the old proxy is kept so it can be restored for other tests.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
        try
        {
            Play.Start();
            Play.Until(() => Play.Active("DailyBonusPopup"), 2);
            int coins = PlayerPrefs.GetInt("coins");
            // The first daily bonus is between 300 and 599 coins, and a reminder is scheduled
            // about 24 hours ahead.
            Assert.InRange(coins, 300, 599);
            Assert.Equal(coins + " coins", Play.Text("DailyBonusAmount"));
            var reminder = LocalNotification.scheduled.Last();
            Assert.Equal("Your daily bonus is waiting!", reminder.message);
            Assert.InRange((reminder.fireTime - DateTime.Now).TotalHours, 23.9, 24.01);

            // A restart on the same day pays nothing and shows no popup.
            Play.Restart();
            Play.Do("wait 1");
            Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
            Assert.False(Play.Active("DailyBonusPopup"));

            // The saved bonus time is moved two days back, in the dd.MM.yyyy HH:mm:ss form, so the
            // next start pays a fresh bonus in the same range.
            PlayerPrefs.SetString("DailyBonusTime", DateTime.Now.AddDays(-2).ToString("dd.MM.yyyy HH:mm:ss"));
            Play.Restart();
            Play.Until(() => Play.Active("DailyBonusPopup"), 2);
            Assert.InRange(PlayerPrefs.GetInt("coins") - coins, 300, 599);

            // With the time server gone and no saved time, a start pays nothing and stays on the
            // menu.
            server.Dispose();
            PlayerPrefs.DeleteKey("DailyBonusTime");
            coins = PlayerPrefs.GetInt("coins");
            Play.Restart();
            Play.Do("wait 1");
            Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
            Assert.Equal(GameState.LaunchState, Play.State);
        }
        finally
        {
            // Disposing again here stops the server even when an assertion above has thrown.
            server.Dispose();
            HttpClient.DefaultProxy = previous;
        }
    }

    static string[] Posts(string network)
    {
        string folder = Path.Combine(Play.Data, "Shared");
        // A missing folder yields an empty array, so Single fails unless exactly one post was
        // written for that network.
        return Directory.Exists(folder) ? Directory.GetFiles(folder, network + "_*.txt").Select(File.ReadAllText).ToArray() : new string[0];
    }

    [Fact]
    public void ShareTakesAFramedScreenshotAndPosts()
    {
        Play.Start();
        Play.Do("click Canvas OnOpenSharePopupWindow");
        Assert.True(Play.Active("SharePopup"));
        Assert.True(GameObject.Find("Canvas").GetComponent<Canvas>().enabled);
        // The share preview is 720 wide and the saved screenshot is 720 by 720. Its corners have
        // full red from the frame, while the centre has no red but is opaque.
        Assert.Equal(720, GameObject.Find("SharePreview2").GetComponent<RawImage>().texture.width);
        var shared = new Texture2D(2, 2);
        shared.LoadImage(ScreenShotMaker.getLastScreenShotBytes);
        Assert.Equal((720, 720), (shared.width, shared.height));
        Assert.Equal(1f, shared.GetPixel(0, 0).r);
        Assert.Equal(1f, shared.GetPixel(719, 719).r);
        Assert.Equal(0f, shared.GetPixel(360, 360).r);
        Assert.Equal(1f, shared.GetPixel(360, 360).a);

        Play.Do("click SharePopup OnTwiiterButtonPressed", "click SharePopup OnFBButtonPressed", "click SharePopup OnInstagramButtonPressed");
        // Each network's post carries that network's own handle.
        Assert.Contains("@NovaOfficial", Posts("Twitter").Single());
        Assert.Contains("@novamusic", Posts("Facebook").Single());
        Assert.Contains("@nova_official", Posts("Instagram").Single());
        Play.Do("click SharePopup OnVkButtonPressed");
        // The VK button leaves the user logged out; back then closes the share popup and does not
        // open the exit popup.
        Assert.False(GameObject.Find("VK").GetComponent<ControllerNew>().isLoggedIn);
        Play.Do("back");
        Assert.False(Play.Active("SharePopup"));
        Assert.False(Play.Active("ExitPopup"));
    }

    [Fact]
    public void TestScreensAndTools()
    {
        Play.Start();
        int failed = 0;
        GameController.OnPurchaseFailed.AddListener(() => failed++);
        // The click at 20,20 counts one failed purchase, 150,150 writes a Twitter post and 5,190
        // an Instagram post; the GUI also labels the current mission.
        Play.Do("gui 20 20");
        Assert.Equal(1, failed);
        Play.Do("gui 150 150", "wait 0.1");
        Assert.Equal("Twitter", Posts("Twitter").Single());
        Play.Do("gui 5 190", "wait 0.1");
        Assert.Equal("message", Posts("Instagram").Single());
        Assert.Contains("Label: current mission  " + Play.Controller.currentMission.ToString(), Host.GuiDrawn);

        Play.Do("click CreateLocalnotifi CreateNotifi");
        // The test notification fires about ten seconds out, within 8 to 11.
        Assert.InRange((LocalNotification.scheduled.Last().fireTime - DateTime.Now).TotalSeconds, 8, 11);

        Play.Do("click Canvas OnCustomButtonPressed", "click BodySelection OnNextButton");
        Assert.Contains("Jacket1(Clone)", Selector.instance.selectedObject.transform.Cast<Transform>().Select(t => t.name));
        // Next from the default jacket shows Jacket1; two steps back land on Jacket2, so stepping
        // back past the first jacket wraps around.
        Play.Do("click BodySelection OnPreButton", "click BodySelection OnPreButton");
        Assert.Contains("Jacket2(Clone)", Selector.instance.selectedObject.transform.Cast<Transform>().Select(t => t.name));

        // The tutorial flag is saved first so RemoveTutorial has something to clear;
        // RemovePalyerPrefs then removes even the default owned-jacket key.
        SaveLoadData.SaveTutorial();
        Play.Do("click GameController RemoveTutorial");
        Assert.False(SaveLoadData.isTutorialPassed);
        Play.Do("click GameController RemovePalyerPrefs");
        Assert.False(PlayerPrefs.HasKey("Nova@0@0"));
    }

    [Fact]
    public void RagdollTakesTheRunnersBonesWithoutRenderers()
    {
        Play.Start();
        RunTests.StartRun();
        Play.Do("touch Obstacle");
        var ragdoll = UnityEngine.Object.FindObjectOfType<PlayerControl>().GetComponent<PlayerRagdollController>();
        // The ragdoll copies exactly three bones, hips, spine and head, and its first bone starts
        // where the runner's hips are.
        Assert.Equal(new[] { "DEF-hips", "DEF-spine", "DEF-head" }, ragdoll.playerBones.Select(b => b.name));
        Assert.Equal(ragdoll.currentRagdollBones[0].position, ragdoll.playerBones[0].position);
    }

    [Fact]
    public void OtherComponents()
    {
        Play.Start();
        var camera = GameObject.Find("MainCamera").GetComponent<CameraFollowPlayer>();
        // The camera sits at height 1.3 on the menu and moves to its customize and screenshot
        // positions when asked. It returns to 1.3 when screenshot mode is turned off.
        Assert.Equal(1.3f, camera.transform.position.y);
        Play.Do("click Canvas OnCustomButtonPressed", "wait 0.5");
        Assert.Equal(camera.customizePos, camera.transform.position);
        Play.Do("click Canvas OnBackButtonPressed", "wait 0.5", "click MainCamera SetScreenshotMode true");
        Assert.Equal(camera.screenshotPos, camera.transform.position);
        Play.Do("click MainCamera SetScreenshotMode false");
        Assert.Equal(1.3f, camera.transform.position.y);

        var coin = GameObject.Find("Star").transform;
        var sky = GameObject.Find("Sky").GetComponent<Renderer>().material;
        Quaternion before = coin.rotation;
        Assert.Equal(0f, sky.mainTextureOffset.x);
        RunTests.StartRun();
        // Once a run starts, the star spins and the sky texture scrolls. The camera follows at 0.7
        // of the runner's x, 3.2 above it and 10 behind it.
        Assert.NotEqual(before.y, coin.rotation.y);
        Assert.True(sky.mainTextureOffset.x > 0f);
        Vector3 runner = camera.player.transform.position;
        Assert.Equal(new Vector3(runner.x * 0.7f, runner.y + 3.2f, runner.z - 10f), camera.transform.position);
        // Pausing, backing out, reselecting character 0 and opening customize bring the camera
        // back to the customize position.
        Play.Do("click Canvas OnPauseButtonPressed", "back", "click Canvas OnSelectCharButtonPressed 0", "click Canvas OnCustomButtonPressed", "wait 0.5");
        Assert.Equal(camera.customizePos, camera.transform.position);

        // A bare object with the touch control: a right swipe moves it 3 units, a tap leaves it
        // there, and an up swipe adds a 2000 upward force.
        var mobile = new GameObject("MobileRunner");
        mobile.AddComponent<Animator>();
        mobile.AddComponent<Rigidbody>();
        mobile.AddComponent<TouchPlayerControl>();
        Play.Do("swipe right");
        Assert.Equal(3f, mobile.transform.position.x);
        Play.Do("tap");
        Assert.Equal(3f, mobile.transform.position.x);
        Play.Do("swipe up");
        Assert.Equal(2000f, mobile.GetComponent<Rigidbody>().addedForce.y);
    }
}
