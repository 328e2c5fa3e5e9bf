/*
 * Forwards shop buttons to the purchase component, which is found on first use and cached. It
 * hides the starter kit button once that kit has been bought: right after a purchase through the
 * callback, and on later enables when the HAS_STARTER_PACK key exists.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShopParchaseButtonsHandler : MonoBehaviour {

  [SerializeField]
  private GameObject buttonStarterKit;


  private InAppPurchase inAppPurchase;


  private InAppPurchase getInAppPurchase {
    get {
      // The Unity null check also covers a destroyed component, so in that case a new one is
      // looked up.
      if (!inAppPurchase) {
        inAppPurchase = FindObjectOfType<InAppPurchase>();
      }
      return inAppPurchase;
    }
  }

  private void OnEnable() {
    if (PlayerPrefs.HasKey("HAS_STARTER_PACK") && buttonStarterKit.activeSelf) {
      buttonStarterKit.SetActive(false);
    }
  }

  public void PurchaseStarterKitButtonHandler() {
    getInAppPurchase.PurchaseStarterKit(PurchaseStarterKitCallback);
  }

  void PurchaseStarterKitCallback() {
    // Runs when the purchase component invokes the callback passed with the starter kit request.
    buttonStarterKit.SetActive(false);
  }

  public void PurchaseHillStarsButtonHandler() {
    getInAppPurchase.PurchaseHillStars();
  }

  public void PurchaseArmfulOfStarsButtonHandler() {
    getInAppPurchase.PurchaseArmfulOfStars();
  }

  public void PurchaseStarBagButtonHandler() {
    getInAppPurchase.PurchaseStarBag();
  }

  public void PurchaseBoxStarsButtonHandler() {
    getInAppPurchase.PurchaseBoxStars();
  }

  public void PurchaseCarStarsButtonHandler() {
    getInAppPurchase.PurchaseCarStars();
  }

  public void Purchase20hpButtonHandler() {
    getInAppPurchase.Purchase20hp();
  }

  public void Purchase120hpButtonHandler() {
    getInAppPurchase.Purchase120hp();
  }

  public void Purchase300hpButtonHandler() {
    getInAppPurchase.Purchase300hp();
  }
}
