/*
 * Drives the double coins button from a stored end time. OnEnable loads a saved end time into
 * GameController. Each frame, Update compares the clock with it, switches dailyModifer on or off,
 * saves that change once per switch, and shows either the remaining time or the price. The
 * purchase handler asks for a purchase only while the modifier is off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopTimerController : MonoBehaviour {

  [SerializeField]
  private Text doubleCoinsButtonText;
  [SerializeField]
  private Image buttonImage;
  [SerializeField]
  private Sprite enabledSprite;
  [SerializeField]
  private Sprite disabledSprite;

  private InAppPurchase inAppPurchase;

  private InAppPurchase getInAppPurchase {
    get {
      if (!inAppPurchase) {
        inAppPurchase = FindObjectOfType<InAppPurchase>();
      }
      return inAppPurchase;
    }
  }

  private void OnEnable() {
    if (SaveLoadData.hasSavedDailyModiferTime) {
      GameController.instance.nextDoubleCoinsTime =
        SaveLoadData.LoadDoubleDailyModiferTime();
    }
  }

  private void Update() {
    if (DateTime.Now < GameController.instance.nextDoubleCoinsTime) {
      if (!GameController.instance.dailyModifer) {
        GameController.instance.dailyModifer = true;
        buttonImage.sprite = enabledSprite;
        // Saved only when the flag switches, not on every frame.
        SaveLoadData.SaveDailyModifer(true);
      }

      GameController.instance.doubleCoinsTimeSpan =
        GameController.instance.nextDoubleCoinsTime - DateTime.Now;
      // The parts are not padded, so 1 h 5 min 9 s reads 1:5:9. Hours drops whole days, so 26
      // hours shows 2.
      doubleCoinsButtonText.text =
        GameController.instance.doubleCoinsTimeSpan.Hours.ToString() + ":" +
        GameController.instance.doubleCoinsTimeSpan.Minutes.ToString() + ":" +
        GameController.instance.doubleCoinsTimeSpan.Seconds.ToString();
    } else {
      if (GameController.instance.dailyModifer) {
        GameController.instance.dailyModifer = false;
        SaveLoadData.SaveDailyModifer(false);
        buttonImage.sprite = disabledSprite;
      }
      doubleCoinsButtonText.text = "2.99$";
    }

    // These two checks keep the sprite matching dailyModifer even when the flag was changed
    // elsewhere between frames.
    if (GameController.instance.dailyModifer &&
        buttonImage.sprite != enabledSprite) {
      buttonImage.sprite = enabledSprite;
    }

    if (!GameController.instance.dailyModifer &&
        buttonImage.sprite != disabledSprite) {
      buttonImage.sprite = disabledSprite;
    }
  }

  DateTime AddDaysTo(DateTime lastRun, int days) {
    DateTime newer = lastRun.AddDays(days);
    // Rebuilding the value from its parts drops the milliseconds and leaves the Kind Unspecified.
    return new DateTime(newer.Year, newer.Month, newer.Day,
      newer.Hour, newer.Minute, newer.Second);
  }

  DateTime AddHoursTo(DateTime lastRun, int hours) {
    DateTime newer = lastRun.AddHours(hours);
    return new DateTime(newer.Year, newer.Month, newer.Day,
      newer.Hour, newer.Minute, newer.Second);
  }

  public void GetDoubleCoinsButtonHandler() {
    if (!GameController.instance.dailyModifer) {
      getInAppPurchase.PurchaseDoubleStars();
    } else {
      Debug.Log("Daily modifer already in action");
    }
  }
}
