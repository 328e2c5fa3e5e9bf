/*
 * Opens a case for caseCost coins. With too few coins it shows the star pack popup sized to the
 * shortfall, so a cost of 500 with 320 coins asks for 180.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopOpenCase : MonoBehaviour {

  [SerializeField] private CaseViewController caseView;
  [SerializeField] private Text casebuttonText;
  [SerializeField] private NeedMoreStarsPopupInCustomizationController
    buyStartPopup;

  [SerializeField]
  [Range(1, 10000)]
  private int caseCost = 500;

  private void OnEnable() {
    casebuttonText.text = caseCost.ToString();
  }

  public void HandleOpenCaseButton() {
    if (GameController.instance.coins >= caseCost) {
      caseView.OpenCase();
      GameController.instance.UpdateCoins(-caseCost);
    } else {
      // Activating the popup before Setup lets its Awake store the plain button text first.
      buyStartPopup.gameObject.SetActive(true);
      var needCoins = caseCost - GameController.instance.coins;
      buyStartPopup.Setup(needCoins);
    }
  }
}
