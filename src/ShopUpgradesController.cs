/*
 * Shop page for three upgrades, shield, magnet and multiplier, each shown by a segment bar, a cost
 * button and a description. OnEnable refreshes all three from the maxTime values in
 * GameController. An upgrade button asks GameController to upgrade and refreshes that upgrade on
 * success. Otherwise, while maxTime is below 30, it opens the star pack popup for the missing
 * coins.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ShopUpgradesController : MonoBehaviour {

  [SerializeField]
  private SegmentProgressBarController shieldProgressController;
  [SerializeField]
  private SegmentProgressBarController magnetProgressController;
  [SerializeField]
  private SegmentProgressBarController modiferProgressController;
  [SerializeField]
  private Text shieldButtonText;
  [SerializeField]
  private Text magnetButtonText;
  [SerializeField]
  private Text modiferButtonText;
  [SerializeField]
  private Text shieldDescription;
  [SerializeField]
  private Text magnetDescription;
  [SerializeField]
  private Text modiferDescription;
  [SerializeField]
  private NeedMoreStarsPopupInCustomizationController buyStartPopup;

  private string shieldDescriptionText;
  private string magnetDescriptionText;
  private string modiferDescriptionText;

  private void Awake() {
    // The localized templates are read once. Each refresh copies one and replaces every % with the
    // current maxTime, leaving the cached text intact.
    shieldDescriptionText = Localization.LocalizationManager.GetText("SHIELD_DESC");
    magnetDescriptionText = Localization.LocalizationManager.GetText("MAGNET_DESC");
    modiferDescriptionText = Localization.LocalizationManager.GetText("MULTIPLIER_DESC");
  }

  private void OnEnable() {
    Debug.Log("Updating progress bars");
    SetShieldProgressAmount();
    SetMagnetProgressAmount();
    SetModiferProgressAmount();
    SetMagnetButtonText();
    SetShieldButtonText();
    SetModiferButtonText();
  }

  public void UpdgradeMagnet() {
    if (GameController.instance.UpdgradeMagnet()) {
      SetMagnetProgressAmount();
      SetMagnetButtonText();
    } else {
      // At a maxTime of 30 or more, a failed upgrade opens nothing. The shortfall is the next
      // level's cost minus coins, so 2000 against 1500 coins gives 500. If the call failed with
      // enough coins, the value is 0 or less and Setup still takes its first tier.
      if (GameController.instance.t_magnet.maxTime < 30) {
        // Activated before Setup so the popup's Awake stores its plain button text first.
        buyStartPopup.gameObject.SetActive(true);
        var needCoins = GameController.GetNextCostByCurrentLevel(GameController.instance.t_magnet.maxTime)
                        - GameController.instance.coins;
        buyStartPopup.Setup(needCoins);
      }
    }
  }

  public void UpdgradShield() {
    if (GameController.instance.UpdgradeShield()) {
      SetShieldProgressAmount();
      SetShieldButtonText();
    } else {
      if (GameController.instance.t_shield.maxTime < 30) {
        buyStartPopup.gameObject.SetActive(true);
        int needCoins = GameController.GetNextCostByCurrentLevel(GameController.instance.t_shield.maxTime)
                        - GameController.instance.coins;
        buyStartPopup.Setup(needCoins);
      }
    }
  }

  public void UpdgradeModifer() {
    if (GameController.instance.UpdgradeModifer()) {
      SetModiferProgressAmount();
      SetModiferButtonText();
    } else {
      if (GameController.instance.t_modifier.maxTime < 30) {
        buyStartPopup.gameObject.SetActive(true);
        var needCoins = GameController.GetNextCostByCurrentLevel(GameController.instance.t_modifier.maxTime)
                        - GameController.instance.coins;
        buyStartPopup.Setup(needCoins);
      }
    }
  }

  private void SetMagnetButtonText() {
    int cost = GameController.GetNextCostByCurrentLevel(GameController.instance.t_magnet.maxTime);
    // Costs of 1000 or more are shown in thousands, so 2500 becomes 2.5K, and smaller positive
    // costs are shown as they are. A cost of 0 or below shows Max.
    magnetButtonText.text = cost > 0
      ? cost >= 1000 ? (cost * 0.001f).ToString() + "K" : cost.ToString()
      : "Max";
    magnetDescription.text = magnetDescriptionText.Replace("%", GameController.instance.t_magnet.maxTime.ToString());
  }

  private void SetShieldButtonText() {
    int cost = GameController.GetNextCostByCurrentLevel(GameController.instance.t_shield.maxTime);
    // Uses the same cost formatting as the magnet button.
    shieldButtonText.text = cost > 0
      ? cost >= 1000 ? (cost * 0.001f).ToString() + "K" : cost.ToString()
      : "Max";
    shieldDescription.text = shieldDescriptionText.Replace("%", GameController.instance.t_shield.maxTime.ToString());
  }

  private void SetModiferButtonText() {
    int cost = GameController.GetNextCostByCurrentLevel(GameController.instance.t_modifier.maxTime);
    // Uses the same cost formatting as the magnet button.
    modiferButtonText.text = cost > 0
      ? cost >= 1000 ? (cost * 0.001f).ToString() + "K" : cost.ToString()
      : "Max";
    modiferDescription.text = modiferDescriptionText.Replace("%", GameController.instance.t_modifier.maxTime.ToString());
  }

  private void SetShieldProgressAmount() {
    // One segment for each 5 units of maxTime after flooring, so 17.5 gives 17 / 5 = 3, and 30
    // gives 6, the top of the bar's range.
    shieldProgressController.amount = Mathf.FloorToInt(GameController.instance.t_shield.maxTime) / 5;
  }

  private void SetMagnetProgressAmount() {
    magnetProgressController.amount = Mathf.FloorToInt(GameController.instance.t_magnet.maxTime) / 5;
  }

  private void SetModiferProgressAmount() {
    modiferProgressController.amount = Mathf.FloorToInt(GameController.instance.t_modifier.maxTime) / 5;
  }
}
