/*
 * Mirrors the player's coin and key counts into two labels. It subscribes to the change events
 * while enabled and refreshes both labels at once on enable, since no event fires for the current
 * values.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ShopMoneyBarController : MonoBehaviour {

  [SerializeField]
  Text moneyCountText;
  [SerializeField]
  Text keyCounText;

  private void OnEnable() {
    GameController.OnCoinCountChanged.AddListener(OnCoinsUpdated);
    GameController.OnKeysCountChanged.AddListener(OnKeysUpdated);
    OnCoinsUpdated();
    OnKeysUpdated();
  }

  private void OnDisable() {
    GameController.OnCoinCountChanged.RemoveListener(OnCoinsUpdated);
    GameController.OnKeysCountChanged.RemoveListener(OnKeysUpdated);
  }

  void OnCoinsUpdated() {
    // A label left unassigned is skipped.
    if (!moneyCountText) {
      return;
    }

    moneyCountText.text = GameController.instance.coins.ToString();
  }

  void OnKeysUpdated() {
    if (!keyCounText) {
      return;
    }

    keyCounText.text = GameController.instance.key.ToString();
  }
}
