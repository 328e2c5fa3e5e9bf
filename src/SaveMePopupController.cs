/*
 * Runs the countdown of the revive popup shown on game over. While the game is over and no
 * purchase is pending, the remaining time drains and drives the status bar. Using a key revives
 * the player at once. With no keys it pauses the countdown and starts a purchase, and the success
 * or failure comes back through GameController events that are listened to only while the popup is
 * enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SaveMePopupController : MonoBehaviour {

  [Range(1, 10)]
  [SerializeField]
  private float statusBarElapseTime;
  [SerializeField]
  private StatusBarController statusBar;
  [SerializeField]
  private Text lifesCntText;
  [SerializeField]
  private GameOverPopupController gameOverPopupController;

  public float amount { get; private set; }
  private bool pointerIn = false;
  private bool pause = false;

  private void FixedUpdate() {
    if (!GameManager.instance.GameOver) {
      return;
    }

    if (pause) {
      return;
    }

    if (amount > 0) {
      // Holding the mouse button outside the popup drains statusBarElapseTime*2 times faster: with
      // 5 seconds that is ten times faster, so the bar empties in half a second.
      amount -= Time.fixedDeltaTime *
                (Input.GetMouseButton(0) && !pointerIn ? statusBarElapseTime * 2 : 1);
      // The bar gets the remaining fraction, clamped because amount can step below zero.
      statusBar.SetAmount(Mathf.Clamp01(amount / statusBarElapseTime));
    }
  }

  private void OnEnable() {
    // Each showing of the popup starts with a full bar.
    amount = statusBarElapseTime;
    GameController.OnKeysCountChanged.AddListener(OnKeysUpdated);
    GameController.OnPurchaseFailed.AddListener(OnPurchaseFailed);
    GameController.OnPurchaseSucceded.AddListener(OnPurchaseSucceded);
    OnKeysUpdated();
    pointerIn = false;
  }

  private void OnDisable() {
    GameController.OnKeysCountChanged.RemoveListener(OnKeysUpdated);
    GameController.OnPurchaseFailed.RemoveListener(OnPurchaseFailed);
    GameController.OnPurchaseSucceded.RemoveListener(OnPurchaseSucceded);
  }

  private void OnKeysUpdated() {
    lifesCntText.text = GameController.instance.key.ToString();
  }

  private void OnPurchaseFailed() {
    pause = false;
    gameObject.SetActive(false);
  }

  private void OnPurchaseSucceded() {
    pause = false;
    GameController.instance.ActiveShieldCheat();
    GameManager.instance.GameOver = false;
    GameController.instance.UpdateKeys(-1);
    Time.timeScale = 1;
  }

  IEnumerator delayedTimeScale() {
    yield return new WaitForSeconds(1);
  }

  public void OnUseLifeButtonPressed() {
    if (GameController.instance.key > 0) {
      GameController.instance.ActiveShieldCheat();
      GameManager.instance.GameOver = false;
      GameController.instance.UpdateKeys(-1);
      Time.timeScale = 1;
      gameObject.SetActive(false);
    } else {
      pause = true;
      FindObjectOfType<InAppPurchase>().Purchase20hp();
    }
  }

  public void OnPointEnter() {
    pointerIn = true;
  }

  public void OnPointExit() {
    pointerIn = false;
  }
}
