/*
 * Decides whether to ask for a rating. A request passes only when the player has not opted out
 * through the stored key, a random roll is within probability, and enough time has passed both
 * since startup and since the last shown prompt. Listeners of the static event are then invoked.
 */
using UnityEngine;
using UnityEngine.Events;

public sealed class PopupMessageManager {

  public static UnityEvent OnRatePopupMessageEvent = new UnityEvent();

  public static bool isRateNotificationEnabled {
    // True until DisableRatePopupNotification stores the key; the stored value itself is never
    // read.
    get { return !PlayerPrefs.HasKey("RATE_POPUP_NOTIFICATION"); }
  }

  /// <summary>
  /// Because this starts at 0, the first prompt also needs realtimeSinceStartup to exceed
  /// minTimeBetweenMessages.
  /// </summary>
  static float lastRatePopupMessageTime = 0;

  public static void RatePopupMessage(float probability, float minTimeFromStartup,
                                      float minTimeBetweenMessages) {
    Debug.Log("Rate message request");
    if (!isRateNotificationEnabled) {
      return;
    }

    // The int overload excludes the upper bound, so roll is a whole number from 1 to 99. A
    // probability of 30 passes about 30 times in 99.
    float roll = Random.Range(1, 100);
    bool showPrompt = roll <= probability &&
              Time.realtimeSinceStartup > minTimeFromStartup &&
              Time.realtimeSinceStartup - lastRatePopupMessageTime >
              minTimeBetweenMessages;

    if (showPrompt) {
      lastRatePopupMessageTime = Time.realtimeSinceStartup;
      OnRatePopupMessageEvent.Invoke();
    }

    Debug.Log(roll + "  " + showPrompt);
  }

  public static void DisableRatePopupNotification() {
    PlayerPrefs.SetInt("RATE_POPUP_NOTIFICATION", 0);
  }
}
