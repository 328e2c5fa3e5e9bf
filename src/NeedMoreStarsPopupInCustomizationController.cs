/*
 * Popup offering a star pack sized to a coin shortfall. Setup picks one of three tiers by the
 * needed amount and fills in the item text, price suffix and image. The buy button purchases the
 * same tier and then closes the popup through the base class. Awake keeps the button's text
 * without a price so each Setup can start from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedMoreStarsPopupInCustomizationController : NeedMoreStarsPopupController {

  [SerializeField]
  private Text shopItemText;
  [SerializeField]
  private Text buttonText;
  [SerializeField]
  private Sprite[] itemsImages;
  [SerializeField]
  private Image itemImage;


  private InAppPurchase inAppPurchase;


  private InAppPurchase getInAppPurchase {
    get {
      if (!inAppPurchase) {
        inAppPurchase = FindObjectOfType<InAppPurchase>();
      }
      return inAppPurchase;
    }
  }

  private string defaultText;
  private int needCoinsSaved;

  private void Awake() {
    defaultText = buttonText.text;
  }

  public void BuybuttonHandler() {
    // The tiers match Setup's, so a need of 180 buys the 8000 pack.
    if (needCoinsSaved <= 8000) {
      getInAppPurchase.PurchaseHillStars();
    }

    if (needCoinsSaved > 8000 && needCoinsSaved <= 50000) {
      getInAppPurchase.PurchaseArmfulOfStars();
    }

    if (needCoinsSaved > 50000 && needCoinsSaved <= 200000) {
      getInAppPurchase.PurchaseStarBag();
    }

    OnCloseButtonPressed();
  }


  public void Setup(int needCoins) {
    // Resetting first stops price suffixes from piling up across calls. A need of 0 or less falls
    // in the first tier. Above 200000 no tier matches, so the button shows no price and the item
    // text and image keep their last values.
    buttonText.text = defaultText;
    needCoinsSaved = needCoins;

    if (needCoins <= 8000) {
      shopItemText.text = Localization.LocalizationManager.GetText("HEAP_STARS")
                          + " \n 8000 ";
      buttonText.text += " 0.99$";
      itemImage.sprite = itemsImages[0];
    }

    if (needCoins > 8000 && needCoins <= 50000) {
      shopItemText.text = Localization.LocalizationManager.GetText("ARMFUL_STARS")
                          + " \n 50000 ";
      buttonText.text += " 3.99$";
      itemImage.sprite = itemsImages[1];
    }

    if (needCoins > 50000 && needCoins <= 200000) {
      shopItemText.text = Localization.LocalizationManager.GetText("BAG_STARS")
                          + " \n 200000 ";
      buttonText.text += " 14.99$";
      itemImage.sprite = itemsImages[2];
    }
  }
}
