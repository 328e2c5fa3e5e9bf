/*
 * Rewards coins for watching an ad. The button starts ShowAd with a callback, and coinsToAdd is
 * added only when that callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWatchAd : MonoBehaviour {

  [SerializeField] private Text coinCountText;

  [SerializeField]
  [Range(1, 10000)]
  private int coinsToAdd = 500;

  private void OnEnable() {
    coinCountText.text = "Get " + coinsToAdd.ToString() + " coins";
  }

  public void WatchAdButtonHandler() {
    VungleControls.ShowAd(OnAdFinished);
  }

  private void OnAdFinished() {
    Debug.Log("Ad finished");
    GameController.instance.UpdateCoins(coinsToAdd);
  }
}
