/*
 * Exercises the customize screen and the shop: clothes previews and purchases, upgrade levels and
 * prices, cases and their prize bands, and store packs paid and unpaid. It also covers the
 * need-more-coins offer, the ad reward and the shop header. Store purchases fail unless
 * BillingStore.AnswerPaid(true) is set, and each test that sets it puts false back in a finally
 * block. Ownership is stored under keys shaped Nova@category@item. The worn outfit is stored under
 * 0_Nova as a bar-separated list whose first field is the jacket and second the hat.
 */
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static void StartWithCoins(int coins)
    {
        Play.Start();
        // The coin count is written after the first start, and the restart makes the game begin
        // with it.
        PlayerPrefs.SetInt("coins", coins);
        Play.Restart();
    }

    static List<string> Worn()
    {
        // Names of the cloned clothes under the character the Selector currently holds.
        return Selector.instance.selectedObject.transform.Cast<Transform>().Select(t => t.name).ToList();
    }

    [Fact]
    public void CustomizePreviewsBuysAndRestoresTheSavedOutfit()
    {
        StartWithCoins(1000);
        // Clicking an unowned jacket previews it on the character with its 500 price and a lock.
        Play.Do("click Canvas OnCustomButtonPressed", "click jacket1 OnClick");
        Assert.Equal("500", Play.Text("Price0"));
        Assert.Contains("Jacket1(Clone)", Worn());
        Assert.True(Play.Active("jacket1Lock"));
        // Applying in category 0 pays 500 of the 1000 coins, marks item 1 of category 0 as owned
        // and saves it as worn. It also hides the price and lock and shows the worn mark.
        Play.Do("click CustomizeUI OnApplyClothButtonPressed 0");
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Nova@0@1"));
        Assert.Equal("1|0|0|0|", PlayerPrefs.GetString("0_Nova"));
        Assert.False(Play.Active("PriceTag0"));
        Assert.False(Play.Active("jacket1Lock"));
        Assert.True(Play.Active("jacket1Worn"));

        // An owned jacket is put on at once and saved without taking coins.
        Play.Do("click jacket0 OnClick");
        Assert.Equal("0|0|0|0|", PlayerPrefs.GetString("0_Nova"));
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));

        // The hat costs 2500, shown as 2.5K. With 500 coins the shortfall of 2000 fits within the
        // smallest pack's 8000, so the Heap of coins is offered and nothing is bought.
        Play.Do("click Canvas OnSelectCategoryButtonPressed hat", "click hat2 OnClick", "click CustomizeUI OnApplyClothButtonPressed 1");
        Assert.Equal("2.5K", Play.Text("Price1"));
        Assert.True(Play.Active("CustomizeNeedMoreStarsPopup"));
        Assert.StartsWith("Heap of coins", Play.Text("CustomizeNeedMoreStarsPopupItem"));
        Assert.False(PlayerPrefs.HasKey("Nova@1@2"));

        Assert.True(GameObject.Find("Glasses").activeSelf);
        // The glasses button removes the glasses object and switches its icon to the off sprite.
        Play.Do("click CustomizeUI HandleGlassButton");
        Assert.Null(GameObject.Find("Glasses"));
        Assert.Equal("glasses_off", GameObject.Find("GlassImage").GetComponent<Image>().sprite.name);

        // Leaving customize restores the saved outfit, so the previewed hat is dropped for the
        // saved Hat0.
        Play.Do("back", "wait 0.1");
        Assert.Equal(GameState.LaunchState, Play.State);
        Assert.Contains("Hat0(Clone)", Worn());
        Assert.DoesNotContain("Hat2(Clone)", Worn());
    }

    [Fact]
    public void FemaleCharacterGetsTheFemaleGroupsAndClothes()
    {
        Play.Start();
        // Character 8 uses the female clothing groups, where jacket 1 is the Top1 model, and has
        // no glasses button.
        Play.Do("click Canvas OnSelectCharButtonPressed 8", "click Canvas OnCustomButtonPressed");
        Assert.True(Play.Active("jacketGroupFemale"));
        Assert.False(Play.Active("jacketGroup"));
        Play.Do("click jacketF1 OnClick");
        Assert.Contains("Top1(Clone)", Worn());
        Assert.False(Play.Active("GlassButton"));
    }

    [Fact]
    public void UpgradesAddFiveSecondsUpToMax()
    {
        StartWithCoins(200000);
        // The magnet starts at 5 seconds, and the next level costs 1K, that is 1000 coins.
        Play.Do("click Canvas OnShopButtonPressed");
        Assert.Equal("The magnet pulls coins for 5 seconds", Play.Text("MagnetDescription"));
        Assert.Equal("1K", Play.Text("MagnetPrice"));
        Play.Do("click upgradesGroup UpdgradeMagnet");
        Assert.Equal(199000, Play.Controller.coins);
        Assert.Equal("The magnet pulls coins for 10 seconds", Play.Text("MagnetDescription"));
        // Each level adds 5 seconds and lights one more of six segments: two at 10 seconds, all
        // six at 30.
        Assert.Equal(2, Enumerable.Range(0, 6).Count(i => Play.Active("MagnetSegment" + i)));
        // Five more clicks reach 30 seconds after four payments of 3000, 10000, 30000 and 60000.
        // The fifth click at the maximum costs nothing, and the price reads Max.
        for (int i = 0; i < 5; i++) Play.Do("click upgradesGroup UpdgradeMagnet");
        Assert.Equal(30f, Play.Controller.t_magnet.maxTime);
        Assert.Equal("Max", Play.Text("MagnetPrice"));
        Assert.Equal(200000 - 1000 - 3000 - 10000 - 30000 - 60000, Play.Controller.coins);
        Assert.Equal(6, Enumerable.Range(0, 6).Count(i => Play.Active("MagnetSegment" + i)));
        Assert.Equal(30, PlayerPrefs.GetInt("BMagnet"));

        // A click at the maximum opens no need-more popup. With coins cut to 100 the shield
        // upgrade does open it, and the shield stays at 5 seconds.
        Play.Do("click upgradesGroup UpdgradeMagnet");
        Assert.False(Play.Active("ShopNeedMoreStarsPopup"));
        Play.Controller.UpdateCoins(-Play.Controller.coins + 100);
        Play.Do("click upgradesGroup UpdgradShield");
        Assert.True(Play.Active("ShopNeedMoreStarsPopup"));
        Assert.Equal(5f, Play.Controller.t_shield.maxTime);
    }

    [Fact]
    public void UpgradePricesFollowTheLevel()
    {
        // The next level's price for each current level in seconds; 30 is the top level and maps
        // to 0.
        Assert.Equal(new[] { 500, 1000, 3000, 10000, 30000, 60000, 0 },
            new[] { 0, 5, 10, 15, 20, 25, 30 }.Select(level => GameController.GetNextCostByCurrentLevel(level)));
    }

    [Fact]
    public void ACaseOpensForFiveHundredCoins()
    {
        StartWithCoins(600);
        Play.Do("click Canvas OnShopButtonPressed", "click Canvas OnSelectShopCategoryButtonPressed case");
        // Opening a case takes 500 of the 600 coins and shows the case view; a second later the
        // prize text matches one of the listed forms.
        Assert.Equal("500", Play.Text("CasePrice"));
        Play.Do("click caseGroup HandleOpenCaseButton");
        Assert.Equal(100, Play.Controller.coins);
        Assert.True(Object.FindObjectOfType<CaseViewController>().isActive);
        Play.Do("wait 1.1");
        Assert.Matches("^(JACKPOT|HP|SHIELD|STARS|STARS_BASIC) [0-9]+$|^x2 24h$", Play.Text("CasePrize"));
        // Whatever the prize, one holding has grown after paying: coins over 100, keys over 3,
        // shields over 0 or the daily modifier on.
        Assert.True(Play.Controller.coins > 100 || Play.Controller.key > 3 || Play.Controller.shields > 0 || Play.Controller.dailyModifer);

        Play.Do("click CaseView OnCloseButtonPressed", "click caseGroup HandleOpenCaseButton");
        // Afterwards either at least 500 coins remain or the need-more popup is open.
        Assert.True(Play.Controller.coins >= 500 || Play.Active("ShopNeedMoreStarsPopup"));
    }

    [Fact]
    public void CasePrizesFollowTheirBands()
    {
        Play.Start();
        var suitecase = new GameObject("case").AddComponent<Suitecase>();
        // With jackpot off and the HP weight at 99, the prize is HP, and its amount of 1 to 4
        // stays below amount_hp of 5.
        suitecase.prob_jackpot = 0; suitecase.prob_hp = 99; suitecase.amount_hp = 5;
        Prizes prize = suitecase.OpenSuitecase();
        Assert.Equal(PrizesID.HP, prize.id);
        Assert.InRange(prize.amount, 1, 4);

        // With only stars weighted, the first stars prize is 4500 to 5999 and a suitecase entry is
        // saved; later stars prizes fall anywhere from 150 to 5999.
        suitecase.prob_hp = 0; suitecase.prob_shield = 0; suitecase.prob_stars = 99;
        prize = suitecase.OpenSuitecase();
        Assert.Equal(PrizesID.STARS, prize.id);
        Assert.InRange(prize.amount, 4500, 5999);
        Assert.True(PlayerPrefs.HasKey("suitecase"));
        Assert.InRange(suitecase.OpenSuitecase().amount, 150, 5999);

        // With jackpot, HP, shield and stars all at zero, the prize is basic stars or the
        // modifier.
        suitecase.prob_stars = 0;
        Assert.Contains(suitecase.OpenSuitecase().id, new[] { PrizesID.STARS_BASIC, PrizesID.MODIFER });
    }

    [Fact]
    public void StorePacksFailUnpaidAndGrantWhenPaid()
    {
        Play.Start();
        int failed = 0, succeeded = 0;
        GameController.OnPurchaseFailed.AddListener(() => failed++);
        GameController.OnPurchaseSucceded.AddListener(() => succeeded++);
        Play.Do("click Canvas OnShopButtonPressed", "click Canvas OnSelectShopCategoryButtonPressed store");
        // Unpaid, all nine packs and the double coins offer each fail: 10 failures, no successes,
        // no coins and keys still at 3.
        foreach (var pack in new[] { "HillStars", "ArmfulOfStars", "StarBag", "BoxStars", "CarStars", "20hp", "120hp", "300hp", "StarterKit" })
            Play.Do("click storeGroup Purchase" + pack + "ButtonHandler");
        Play.Do("click DoubleCoins GetDoubleCoinsButtonHandler");
        Assert.Equal((10, 0, 0, 3), (failed, succeeded, Play.Controller.coins, Play.Controller.key));
        Assert.Equal("2.99$", Play.Text("DoubleCoinsText"));

        // Paid, the same ten purchases succeed. Coins equal the sum of six amounts, keys gain 20,
        // 120, 300 and 5 on top of 3, and 5 shields are granted.
        BillingStore.AnswerPaid(true);
        try
        {
            foreach (var pack in new[] { "HillStars", "ArmfulOfStars", "StarBag", "BoxStars", "CarStars", "20hp", "120hp", "300hp", "StarterKit" })
                Play.Do("click storeGroup Purchase" + pack + "ButtonHandler");
            Play.Do("click DoubleCoins GetDoubleCoinsButtonHandler");
        }
        finally { BillingStore.AnswerPaid(false); }
        Assert.Equal(10, succeeded);
        Assert.Equal(8000 + 50000 + 200000 + 500000 + 1000000 + 5000, Play.Controller.coins);
        Assert.Equal(3 + 20 + 120 + 300 + 5, Play.Controller.key);
        Assert.Equal(5, Play.Controller.shields);
        // After purchase the starter kit button is hidden, the daily modifier is on, and the
        // double coins timer starts just under 24 hours.
        Assert.False(Play.Active("StarterKitButton"));
        Assert.True(Play.Controller.dailyModifer);
        Assert.Matches("^23:59:[0-9]+$", Play.Text("DoubleCoinsText"));

        // After a restart the kit stays hidden, and the double coins end time is reloaded with its
        // sub-second ticks dropped, keeping whole seconds only.
        DateTime end = Play.Controller.nextDoubleCoinsTime;
        Play.Restart();
        Play.Do("click Canvas OnShopButtonPressed", "click Canvas OnSelectShopCategoryButtonPressed store");
        Assert.False(Play.Active("StarterKitButton"));
        Assert.Equal(end.AddTicks(-(end.Ticks % TimeSpan.TicksPerSecond)), Play.Controller.nextDoubleCoinsTime);
    }

    [Fact]
    public void NeedMoreCoinsOffersThePackThatCoversTheShortfall()
    {
        Play.Start();
        Play.Do("click Canvas OnShopButtonPressed");
        var popup = GameObject.Find("ShopUI").GetComponentInChildren<NeedMoreStarsPopupInCustomizationController>(true);
        // The popup is switched on directly. Setup offers the pack that covers the need: 180 gets
        // the Heap, 8001 the Armful and 50001 the Bag.
        popup.gameObject.SetActive(true);
        foreach (var (need, text, price) in new[] { (180, "Heap of coins", "Buy 0.99$"), (8001, "Armful of coins", "Buy 3.99$"), (50001, "Bag of coins", "Buy 14.99$") })
        {
            popup.Setup(need);
            Assert.StartsWith(text, Play.Text("ShopNeedMoreStarsPopupItem"));
            Assert.Equal(price, Play.Text("ShopNeedMoreStarsPopupPrice"));
        }
        BillingStore.AnswerPaid(true);
        // Buying the last offer, the Bag, grants 200000 coins and closes the popup.
        try { Play.Do("click ShopNeedMoreStarsPopup BuybuttonHandler"); }
        finally { BillingStore.AnswerPaid(false); }
        Assert.Equal(200000, Play.Controller.coins);
        Assert.False(Play.Active("ShopNeedMoreStarsPopup"));
    }

    [Fact]
    public void ShopAdPaysFiveHundredCoins()
    {
        Play.Start();
        Play.Do("click Canvas OnShopButtonPressed", "click Canvas OnSelectShopCategoryButtonPressed store");
        Assert.Equal("Get 500 coins", Play.Text("WatchAdText"));
        Play.Do("click WatchAd WatchAdButtonHandler");
        // The shop ad pays 500 coins straight into the saved count.
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void ShopHeaderCountsAndTabs()
    {
        Play.Start();
        Play.Do("click Canvas OnShopButtonPressed");
        // The header starts at 0 coins and 3 keys and updates at once when the counts change.
        Assert.Equal(("0", "3"), (Play.Text("ShopCoins"), Play.Text("ShopKeys")));
        Play.Controller.UpdateKeys(2);
        Play.Controller.UpdateCoins(70);
        Assert.Equal(("70", "5"), (Play.Text("ShopCoins"), Play.Text("ShopKeys")));
        var tabs = Object.FindObjectOfType<ShopButtonSlibController>();
        // The selected tab moves to the last child of the tab bar, which draws it on top, and
        // takes the selected colour while the old tab turns deselected. The matching group is
        // shown and the other is hidden.
        Assert.Equal("upgradesTab", tabs.transform.GetChild(tabs.transform.childCount - 1).name);
        Play.Do("click ShopTabs SetSlib caseTab", "click Canvas OnSelectShopCategoryButtonPressed case");
        Assert.Equal("caseTab", tabs.transform.GetChild(tabs.transform.childCount - 1).name);
        Assert.Equal(tabs.selectedColor, GameObject.Find("caseTab").GetComponent<Image>().color);
        Assert.Equal(tabs.deselectedColor, GameObject.Find("upgradesTab").GetComponent<Image>().color);
        Assert.True(Play.Active("caseGroup"));
        Assert.False(Play.Active("upgradesGroup"));
    }
}
