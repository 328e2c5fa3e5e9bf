/*
 * Popup that shows a bonus amount followed by the localized "STARS" text, such as "50 " plus that
 * text; closing only deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPopupController : MonoBehaviour {
    [SerializeField]
    private Text amountText;

    public void Generate(int amount)
    {
        amountText.text = amount.ToString() + " " + Localization.LocalizationManager.GetText("STARS");
    }

    public void CloseButtonHandler()
    {
        gameObject.SetActive(false);
    }
}
