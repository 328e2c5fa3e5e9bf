using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The game's store front. Each purchase asks the billing store for its product and grants it
/// only when the store answers paid; GameController's purchase events tell the result.
/// </summary>
public class InAppPurchase : MonoBehaviour
{
    public void PurchaseHillStars()
    {
        Purchase("hill_stars", () => GameController.instance.UpdateCoins(8000));
    }

    public void PurchaseArmfulOfStars()
    {
        Purchase("armful_of_stars", () => GameController.instance.UpdateCoins(50000));
    }

    public void PurchaseStarBag()
    {
        Purchase("star_bag", () => GameController.instance.UpdateCoins(200000));
    }

    public void PurchaseBoxStars()
    {
        Purchase("box_stars", () => GameController.instance.UpdateCoins(500000));
    }

    public void PurchaseCarStars()
    {
        Purchase("car_stars", () => GameController.instance.UpdateCoins(1000000));
    }

    public void Purchase20hp()
    {
        Purchase("hp_20", () => GameController.instance.UpdateKeys(20));
    }

    public void Purchase120hp()
    {
        Purchase("hp_120", () => GameController.instance.UpdateKeys(120));
    }

    public void Purchase300hp()
    {
        Purchase("hp_300", () => GameController.instance.UpdateKeys(300));
    }

    public void PurchaseDoubleStars()
    {
        Purchase("double_stars", GiveDoubleCoins);
    }

    /// <summary>
    /// 5000 coins, 5 keys and 5 shields, sold once.
    /// </summary>
    public void PurchaseStarterKit(UnityAction callback)
    {
        Purchase("starter_kit", () =>
        {
            GameController.instance.UpdateCoins(5000);
            GameController.instance.UpdateKeys(5);
            GameController.instance.UpdateShields(5);
            PlayerPrefs.SetInt("HAS_STARTER_PACK", 1);
            callback();
        });
    }

    /// <summary>
    /// Double coins for 24 hours from now; ShopTimerController reads the saved end.
    /// </summary>
    public static void GiveDoubleCoins()
    {
        GameController.instance.nextDoubleCoinsTime = DateTime.Now.AddHours(24);
        SaveLoadData.SaveDoubleDailyModiferTime(GameController.instance.nextDoubleCoinsTime);
    }

    private void Purchase(string productId, UnityAction grant)
    {
        BillingStore.Purchase(productId, paid =>
        {
            if (paid)
            {
                grant();
                GameController.OnPurchaseSucceded.Invoke();
            }
            else
            {
                GameController.OnPurchaseFailed.Invoke();
            }
        });
    }
}
